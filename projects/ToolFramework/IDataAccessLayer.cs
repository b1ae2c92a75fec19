namespace ToolFramework
{   
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Data access layer contract; Connect precedes opening the database.
    /// </summary>
    public interface IDataAccessLayer : IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Links the layer to the tool infrastructure.
        /// </summary>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// Returns false when the connection cannot be opened.
        /// </summary>
        bool OpenDBConnection(string strConnectionString);

        /// <summary>
        /// Closes the template database connection.
        /// </summary>
        bool CloseTemplateDBConnection();

        /// <summary>
        /// Writes the whole entity collection to the database.
        /// </summary>
        bool UpdateEntityCollection(EntityCollection objEntityCollection);

        /// <summary>
        /// Row count of the named table.
        /// </summary>
        int GetRecordsCount(string strTableName);

        /// <summary>
        /// Audit trail record for a user-defined event.
        /// </summary>
        bool InsertEvent(string strEventName, string strEntityID, string strEntityType, System.DateTime dtTime);

        /// <summary>
        /// Audit trail record for a framework event on an entity.
        /// </summary>
        bool InsertEntityFrameworkEvent(string strEntityID, string strEntityName, string strEntityType, string strEvent, System.DateTime dtDateTime);

        /// <summary>
        /// Audit trail record for a property value change.
        /// </summary>
        bool InsertPropertyValueChangeEvent(string strEntityID, string strEntityName, string strPropertyName, string strPropertyValue, System.DateTime dtDateTime);

        /// <summary>
        /// Stores logon and logoff times for a user.
        /// </summary>
        bool InsertUserDetails(string strUserID, System.DateTime dtLogonTime, System.DateTime dtLogoffTime);

        /// <summary>
        /// Saves the row count of a table.
        /// </summary>
        bool SaveTableRecordsCount(string strTableName, int iCount);

        /// <summary>
        /// Updates logon and logoff times for an existing user.
        /// </summary>
        bool UpdateUserDetails(string strUserId, System.DateTime dtLogonTime, System.DateTime dtLogoffTime);

        /// <summary>
        /// Stores the culture name in the database.
        /// </summary>
        bool UpdateCultureInfo(string strCultureInfo);

        /// <summary>
        /// Reads back the culture name stored by UpdateCultureInfo.
        /// </summary>
        string GetCultureInfo();

        /// <summary>
        /// Archives the database; returns success.
        /// </summary>
        bool Archive();

        /// <summary>
        /// Version string of the database.
        /// </summary>
        string GetVersionInfo();

        // This can be used to get the child entity type if needed while manual deleting (non cascaded delete)
        int GetChildEntityTypeCode(string strTableName);

        //For a child EntityTypeCode, find the table name of the corresponding entity table
        string GetChildEntityTableName(int intChildEntityTypeCode);

        //For a list of reference IDs find the respective property values
        string GetReferencePropertyValue(string strReferenceIds, string strPropertyName, int intEntityTypeCode);

        /// <summary>
        /// Delete a specific record from the DB with its GUID and EntityType
        /// </summary>
        /// <param name="strEntityGUID"></param>
        /// <param name="strEntityType"></param>
        /// <returns></returns>
        bool DeleteRecord(string strEntityGUID, string strEntityType);

        /// <summary>
        /// Check whether DB is connected or not
        /// </summary>
        /// <returns></returns>
        bool GetDBConnectionState();

        /// <summary>
        /// This method updates the value of a Property in the project DB
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="strPropertyName"></param>
        /// <param name="strPropertyValue"></param>
        /// <returns></returns>
        bool UpdatePropertyValue(Entity objEntity, string strPropertyName, string strPropertyValue);

        /// <summary>
        /// This method inserts an entity
        /// </summary>
        /// <param name="objEntity"></param>
        /// <returns></returns>
        bool InsertEntityToDB(Entity objEntity, int index);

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
        DataTable SelectEntityTable(string strEntityName, string strPropertiesString);

        /// <summary>
        /// Selects the child entity details table.
        /// </summary>
        /// <param name="iParentEntityTypeCode">The i parent entity type code.</param>
        /// <returns></returns>
        DataTable SelectChildEntityDetailsTable(int iParentEntityTypeCode);

        /// <summary>
        /// Used to update Entity data with DataTable.
        /// </summary>
        /// <param name="strEntityName"></param>
        /// <param name="strPropertiesString"></param>
        /// <param name="objUpdatedDataTable"></param>
        /// <returns>if operatio is successful then returns true otherwise returns false.</returns>
        bool UpdateEntityTable(string strEntityName, string strPropertiesString, DataTable objUpdatedDataTable);
    }
}
