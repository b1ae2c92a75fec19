namespace ToolFramework
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Data access manager contract; Connect picks the storage type before any database call.
    /// </summary>
    public interface IDataAccessManager : IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// The storage type decides which database kind the manager works with.
        /// </summary>
        void Connect(IToolInfrastructure objIToolInfrastructure, enmProjectStorageType objenmDBType);

        /// <summary>
        /// Creates a project database from the template and also takes a log file path.
        /// </summary>
        bool CreateDB(string strTemplateDBPath, string strProjectDBPath, string strProjectLogFilePath);

        /// <summary>
        /// Returns false when the connection cannot be opened.
        /// </summary>
        bool OpenDBConnection(string strConnectionString);

        /// <summary>
        /// Closes the project database connection.
        /// </summary>
        bool CloseDBConnection();

        /// <summary>
        /// Writes the whole entity collection to the database.
        /// </summary>
        bool UpdateEntityCollection(EntityCollection objEntityCollection);

        /// <summary>
        /// Stores the culture name in the database.
        /// </summary>
        bool UpdateCultureInfo(string strCultureInfo);

        /// <summary>
        /// Reads back the culture name stored by UpdateCultureInfo.
        /// </summary>
        string GetCultureInfo();

        /// <summary>
        /// Loads one entity by type code and GUID.
        /// </summary>
        Entity GetEntity(int intEntityTypeCode, string strEntityGUID);

        /// <summary>
        /// Row count of the named table.
        /// </summary>
        int GetRecordsCount(string strTableName);

        /// <summary>
        /// Audit trail record for a user-defined event.
        /// </summary>
        bool InsertEvent(string strEventName, string strEntityID, string strEntityType, DateTime dtTime);

        /// <summary>
        /// Audit trail record for a framework event on an entity.
        /// </summary>
        bool InsertEntityFrameworkEvent(string strEntityID, string strEntityName, string strEntityType, string strEvent, DateTime dtDateTime);

        /// <summary>
        /// Audit trail record for a property value change.
        /// </summary>
        bool InsertPropertyValueChangeEvent(string strEntityID, string strEntityName, string strPropertyName, string strPropertyValue, DateTime dtDateTime);

        /// <summary>
        /// Stores logon and logoff times for a user.
        /// </summary>
        bool InsertUserDetails(string strUserID, DateTime dtLogonTime, DateTime dtLogoffTime);

        /// <summary>
        /// Updates logon and logoff times for an existing user.
        /// </summary>
        bool UpdateUserDetails(string strUserId, DateTime dtLogonTime, DateTime dtLogoffTime);

        /// <summary>
        /// Saves the row count of a table.
        /// </summary>
        bool SaveTableRecordsCount(string strTableName, int iCount);

        /// <summary>
        /// Archives the database; returns success.
        /// </summary>
        bool Archive();

        /// <summary>
        /// Version string of the database.
        /// </summary>
        string GetVersionInfo();

        /// <summary>
        /// Top entity of the project hierarchy.
        /// </summary>
        Entity GetRootEntity();

        /// <summary>
        /// Tells whether the database connection is currently open.
        /// </summary>
        bool GetDBConnectionState();

        /// <summary>
        /// This method loads existing Entities in repeated child stacks
        /// </summary>
        /// <param name="strTableName"></param>
        /// <param name="strParentId"></param>
        /// <returns></returns>
        EntityCollection LoadAsDummyEntityCollection(string strTableName, string strParentId);

        /// <summary>
        /// Writes one property value, passed as a string, for the entity.
        /// </summary>
        bool UpdatePropertyValue(Entity objEntity, string strPropertyName, string strPropertyValue);

        /// <summary>
        /// Inserts the entity; index gives its position.
        /// </summary>
        bool InsertEntityToDB(Entity objEntity, int index);

        #region Get Entity Collection Methods

        /// <summary>
        /// Gets the entity collection.
        /// </summary>
        /// <param name="strTableName"></param>
        /// <param name="strFilterProp"></param>
        /// <param name="strFilterValue"></param>
        /// <returns></returns>
        EntityCollection GetEntityCollection(string strTableName, string strFilterProp, string strFilterValue);

        /// <summary>
        /// Gets the entity collection for the given entity type with the given query
        /// </summary>
        /// <param name="strTableName">Name of the table.</param>
        /// <param name="strQuery">The query.</param>
        /// <returns>
        /// EntityCollection
        /// </returns>
        EntityCollection GetEntityCollection(string strTableName, string strQuery);
        #endregion

        /// <summary>
        /// To get the current underlying version of the database before opening it
        /// </summary>
        /// <returns></returns>
        BRISARIAVersionInfo GetBRISARIAVersionInfo();

        /// <summary>
        /// Gets the entity meta data.
        /// </summary>
        /// <returns>All entity meta data</returns>
        IList<EntityMetaData> GetEntityMetaData();

        /// <summary>
        /// Gets the properties meta data.
        /// </summary>
        /// <param name="ePropertyType">Specific properties of the given type</param>
        /// <returns>All properties maeta data</returns>
        IList<PropertiesMetaData> GetPropertiesMetaData(enmPropertyType ePropertyType);

        /// <summary>
        /// Gets the entity name from meta data.
        /// </summary>
        /// <param name="iEntityTypeCode">The entity type code.</param>
        /// <returns>Entity meta data</returns>
        string GetEntityNameFromMetaData(int iEntityTypeCode);

        /// <summary>
        /// Gets the properties meta data.
        /// </summary>
        /// <param name="ePropertyType">Specific properties of the given type</param>
        /// <param name="iEntityTypeCode">Of the specified entity with type code</param>
        /// <returns>All properties meta data</returns>
        IList<PropertiesMetaData> GetPropertiesMetaData(enmPropertyType ePropertyType, int iEntityTypeCode);

        /// <summary>
        /// Gets the property meta data.
        /// </summary>
        /// <param name="ePropertyType">The type of the property.</param>
        /// <param name="iEntityTypeCode">The type code of the entity.</param>
        /// <param name="iPropertyCode">The property code.</param>
        /// <returns>The Property meta data</returns>
        PropertiesMetaData GetPropertyMetaData(enmPropertyType ePropertyType, int iEntityTypeCode, int iPropertyCode);

        /// <summary>
        /// Used to select Entity data as DataTable.
        /// </summary>
        /// <param name="strEntityName"></param>
        /// <param name="strPropertiesString"></param>
        /// <returns>The select result as DataTable</returns>
        System.Data.DataTable SelectEntityTable(string strEntityName, string strPropertiesString);

        /// <summary>
        /// Selects the child entity details table.
        /// </summary>
        /// <param name="iParentEntityTypeCode">The i parent entity type code.</param>
        /// <returns></returns>
        System.Data.DataTable SelectChildEntityDetailsTable(int iParentEntityTypeCode);

        /// <summary>
        /// Used to update Entity data with DataTable.
        /// </summary>
        /// <param name="strEntityName"></param>
        /// <param name="strPropertiesString"></param>
        /// <param name="objUpdatedDataTable"></param>
        /// <returns>if operatio is successful then returns true otherwise returns false.</returns>
        bool UpdateEntityTable(string strEntityName, string strPropertiesString, System.Data.DataTable objUpdatedDataTable);

        /// <summary>
        /// Reads a property value as an object instead of a string.
        /// </summary>
        object GetObjectPropertyValue(Entity entity, string propertyName);
    }
}
