/*
 * Keeps a project's entity tree and audit trail in an SQLite file, reached through the single
 * connection m_objConnection. CreateDB copies a template file, building it first from the SQL
 * script plus one TEXT-column table per entity type, with meta data rows in EntityDetails,
 * ChildEntityDetails and PropertyDetails. Those rows drive the rest: InsertEntityToDB takes its
 * columns from PropertyDetails, and ReadEntities rebuilds each entity by cloning the definition
 * its row's EntityTypeCode names. OpenDBConnection must succeed before any query. The Execute
 * wrapper reports failures as Info and returns false, while Select lets exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Resources;
using Mono.Data.Sqlite;

namespace ToolFramework
{
    /// <summary>
    /// The project database (jobsite file). Project files were Access databases; here each
    /// project is an SQLite file (Mono.Data.Sqlite). The template the project is copied from
    /// (Tool_MasterDB.mdb beside the program) is made at first use from Tool_MasterDB.sql and
    /// one table per entity type of the entity definitions, with the entity and property
    /// meta data that migration reads. Connection strings in the Access/SQL Server form are
    /// read for their file (Data Source / AttachDBFilename).
    /// </summary>
    public class DataAccessManager : IDataAccessManager
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private enmProjectStorageType m_enmDBType;
        /// <summary>
        /// The one open project file; it is null whenever no file is open, which
        /// GetDBConnectionState reports as false.
        /// </summary>
        private SqliteConnection m_objConnection;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        /// <summary>Leads the text of a value set as an object (SetPropertyValueAsObject): its bytes in Base64.</summary>
        private const string OBJECT_VALUE_PREFIX = "base64:";

        public void Connect(IToolInfrastructure objIToolInfrastructure, enmProjectStorageType objenmDBType)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_enmDBType = objenmDBType;
        }

        /// <summary>
        /// Succeeds only after Connect was given an infrastructure; it opens nothing.
        /// </summary>
        public bool Initialize() { return m_objIToolInfrastructure != null; }

        /// <summary>
        /// Closes the project file and always returns true.
        /// </summary>
        public bool Uninitialize() { return CloseDBConnection(); }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) { }

        #region Database file

        /// <summary>
        /// Copies the template to the project path; the template is made first when missing.
        /// </summary>
        public bool CreateDB(string strTemplateDBPath, string strProjectDBPath, string strProjectLogFilePath)
        {
            try
            {
                // A relative template path is resolved against the program's directory, not the
                // current directory.
                string strTemplate = GetFullPath(strTemplateDBPath);
                if (!File.Exists(strTemplate))
                {
                    CreateTemplateDB(strTemplate);
                }
                // Overwrites any file already at the project path. Any exception, here or while
                // building the template, is reported and gives false.
                File.Copy(strTemplate, strProjectDBPath, true);
                return true;
            }
            catch (Exception ex)
            {
                HandleInfo("CreateDB", ex.Message);
                return false;
            }
        }

        private static string GetFullPath(string strPath)
        {
            return Path.IsPathRooted(strPath) ? strPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath);
        }

        /// <summary>
        /// Template: the tables of Tool_MasterDB.sql, the version row, and a table per entity
        /// type of the entity manager with its properties as columns and its meta data.
        /// </summary>
        private void CreateTemplateDB(string strTemplate)
        {
            string strSql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tool_MasterDB.sql"));
            // The template is built under a .tmp name and copied into place only after the commit.
            // A failure partway therefore leaves no half-built template that CreateDB would later
            // take as existing. A .tmp left by an earlier failure is deleted first.
            string strTemp = strTemplate + ".tmp";
            if (File.Exists(strTemp)) File.Delete(strTemp);
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + strTemp + ";Version=3"))
            {
                objConnection.Open();
                // One transaction covers the whole build, so either all tables and meta rows are
                // committed or none are.
                using (SqliteTransaction objTransaction = objConnection.BeginTransaction())
                {
                    Execute(objConnection, strSql);
                    // When no current version is configured, an empty version object is written,
                    // which leaves the version columns empty.
                    BRISARIAVersionInfo objVersion = m_objIToolInfrastructure.GetIConfigMgr().GetCurrentBRISARIAVersion() ?? new BRISARIAVersionInfo();
                    Execute(objConnection, "INSERT INTO [BRISARIAVersionInfo] ([Id], [BRISARIAReleaseVersion], [BRISARIAAssemblyVersion], [ToolAssemblyVersion], [ToolProjectBuildNumber], [ToolCultureInfo]) VALUES (?, ?, ?, ?, ?, ?)",
                        Guid.NewGuid().ToString(), Convert.ToString(objVersion.BRISARIAReleaseVersion), Convert.ToString(objVersion.BRISARIAAssemblyVersion),
                        Convert.ToString(objVersion.ToolAssemblyVersion), objVersion.ToolProjectBuildNumber, m_objIToolInfrastructure.GetIConfigMgr().GetCulturalInfo());

                    IEntityMgr objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
                    IRuleMgr objIRuleMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
                    foreach (Entity objEntity in objIEntityMgr.GetEntityCollection())
                    {
                        Execute(objConnection, "INSERT INTO [EntityDetails] ([EntityTypeCode], [EntityType]) VALUES (?, ?)", objEntity.EntityTypeCode, objEntity.EntityType);
                        // ParentTypeCode is a comma-separated list of parent type codes: "1, 3"
                        // gives two ChildEntityDetails rows, with parents 1 and 3. A part that is
                        // not an integer makes int.Parse throw, and the whole build fails.
                        string strParent = objIRuleMgr.GetPropertyValue(objEntity.EntityTypeCode, "ParentTypeCode");
                        if (!string.IsNullOrEmpty(strParent))
                        {
                            foreach (string strParentCode in strParent.Split(','))
                            {
                                Execute(objConnection, "INSERT INTO [ChildEntityDetails] ([Parent_EntityTypeCode], [Child_EntityTypeCode], [Child_Table_Name]) VALUES (?, ?, ?)",
                                    int.Parse(strParentCode.Trim()), objEntity.EntityTypeCode, objEntity.EntityType);
                            }
                        }
                        List<string> lstColumns = new List<string>();
                        // Framework properties get codes starting at 1101 and plugin properties
                        // codes starting at 2101, each code being the start plus the property's
                        // position. lstColumns is shared between both calls, so a plugin property
                        // named like a framework one gets no second column and no meta row.
                        AddPropertyMetaData(objConnection, objEntity, objEntity.FrameworkPropertyCollection, enmPropertyType.FRAMEWORK, 1101, lstColumns);
                        AddPropertyMetaData(objConnection, objEntity, objEntity.PluginPropertyCollection, enmPropertyType.CUSTOM, 2101, lstColumns);
                        // Every property becomes a TEXT column, framework properties first and
                        // plugin properties after.
                        Execute(objConnection, "CREATE TABLE [" + objEntity.EntityType + "] (" + string.Join(", ", lstColumns.ConvertAll(c => "[" + c + "] TEXT").ToArray()) + ")");
                    }
                    objTransaction.Commit();
                }
            }
            File.Copy(strTemp, strTemplate, true);
            File.Delete(strTemp);
        }

        private void AddPropertyMetaData(SqliteConnection objConnection, Entity objEntity, PropertyCollection objProperties, enmPropertyType enmType, int iFirstCode, List<string> lstColumns)
        {
            for (int i = 0; i < objProperties.Count; i++)
            {
                // Skipped names still use up their position, so codes can have gaps: if the second
                // of three plugin properties is skipped, the other two get 2101 and 2103.
                if (lstColumns.Contains(objProperties[i].Name)) continue;
                lstColumns.Add(objProperties[i].Name);
                // The data type is always recorded as Text, matching the TEXT columns.
                Execute(objConnection, "INSERT INTO [PropertyDetails] ([PropertyCode], [EntityTypeCode], [PropertyName], [DataType], [PropertyType]) VALUES (?, ?, ?, ?, ?)",
                    iFirstCode + i, objEntity.EntityTypeCode, objProperties[i].Name, "Text", (int)enmType);
            }
        }

        /// <summary>
        /// Opens the file the connection string names (Data Source or AttachDBFilename; a string
        /// without "=" is the file itself). A missing file does not open.
        /// </summary>
        public bool OpenDBConnection(string strConnectionString)
        {
            try
            {
                if (string.IsNullOrEmpty(strConnectionString)) return false;
                string strFile = strConnectionString;
                // Only strings containing = are parsed as key=value pairs; any other string is the
                // file path itself.
                if (strConnectionString.Contains("="))
                {
                    DbConnectionStringBuilder objBuilder = new DbConnectionStringBuilder();
                    objBuilder.ConnectionString = strConnectionString;
                    object objFile;
                    // Data Source is used unless it is missing, empty or starts with .\; for
                    // example, Data Source=.\inst;AttachDBFilename=D:\job.db opens D:\job.db
                    // instead.
                    if (!objBuilder.TryGetValue("Data Source", out objFile) || string.IsNullOrEmpty(Convert.ToString(objFile)) || Convert.ToString(objFile).StartsWith(".\\"))
                    {
                        objBuilder.TryGetValue("AttachDBFilename", out objFile);
                    }
                    strFile = Convert.ToString(objFile);
                }
                // The existence check comes before opening because SQLite would otherwise create a
                // new empty file. It also comes before CloseDBConnection, so a bad string leaves
                // the current file open.
                if (string.IsNullOrEmpty(strFile) || !File.Exists(strFile)) return false;
                CloseDBConnection();
                m_objConnection = new SqliteConnection("Data Source=" + strFile + ";Version=3");
                m_objConnection.Open();
                return true;
            }
            catch (Exception ex)
            {
                HandleInfo("OpenDBConnection", ex.Message);
                // After an exception the field is null, so GetDBConnectionState reports false.
                m_objConnection = null;
                return false;
            }
        }

        public bool CloseDBConnection()
        {
            if (m_objConnection != null)
            {
                m_objConnection.Close();
                m_objConnection.Dispose();
                m_objConnection = null;
                // Clearing the pools drops pooled handles that could still hold the file open
                // after Close.
                SqliteConnection.ClearAllPools();
            }
            return true;
        }

        public bool GetDBConnectionState()
        {
            return m_objConnection != null && m_objConnection.State == ConnectionState.Open;
        }

        public bool Archive()
        {
            return GetDBConnectionState();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Values bind in order to the positional ? placeholders; a null value binds as DBNull,
        /// which is SQL NULL.
        /// </summary>
        private static SqliteCommand Command(SqliteConnection objConnection, string strSql, object[] arrValues)
        {
            SqliteCommand objCommand = objConnection.CreateCommand();
            objCommand.CommandText = strSql;
            foreach (object objValue in arrValues)
            {
                objCommand.Parameters.Add(new SqliteParameter { Value = objValue ?? DBNull.Value });
            }
            return objCommand;
        }

        /// <summary>
        /// Returns the affected-row count and throws on failure; inside CreateTemplateDB and
        /// UpdateEntityTable that throw skips the Commit.
        /// </summary>
        private static int Execute(SqliteConnection objConnection, string strSql, params object[] arrValues)
        {
            using (SqliteCommand objCommand = Command(objConnection, strSql, arrValues))
            {
                return objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reports a failure and returns false instead of throwing. The affected-row count is
        /// dropped, so an UPDATE or DELETE that matches no row still returns true.
        /// </summary>
        private bool Execute(string strSql, params object[] arrValues)
        {
            try
            {
                Execute(m_objConnection, strSql, arrValues);
                return true;
            }
            catch (Exception ex)
            {
                HandleInfo("Execute", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// There is no catch here, so errors reach the caller as exceptions.
        /// </summary>
        private DataTable Select(string strSql, params object[] arrValues)
        {
            DataTable objTable = new DataTable();
            using (SqliteCommand objCommand = Command(m_objConnection, strSql, arrValues))
            using (SqliteDataReader objReader = objCommand.ExecuteReader())
            {
                // DataTable.Load reads every row of the reader into the table before the reader is
                // disposed.
                objTable.Load(objReader);
            }
            return objTable;
        }

        private void HandleInfo(string strMethod, string strMessage)
        {
            // The message is dropped without notice when no exception manager is available.
            if (m_objIToolInfrastructure != null && m_objIToolInfrastructure.GetIExceptionMgr() != null)
            {
                m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("DataAccessManager", strMethod, strMessage, enmExceptionType.Info);
            }
        }

        #endregion

        #region Entities

        /// <summary>
        /// Rewrites the entity tables with the entities of the collection and their children.
        /// </summary>
        public bool UpdateEntityCollection(EntityCollection objEntityCollection)
        {
            // Returns false without touching the file when no connection is open.
            if (!GetDBConnectionState()) return false;
            using (SqliteTransaction objTransaction = m_objConnection.BeginTransaction())
            {
                // Every table named in EntityDetails is emptied first, so the collection replaces
                // the stored tree instead of adding to it.
                foreach (EntityMetaData objMetaData in GetEntityMetaData())
                {
                    Execute(m_objConnection, "DELETE FROM [" + objMetaData.EntityType + "]");
                }
                int iIndex = 0;
                foreach (Entity objEntity in objEntityCollection)
                {
                    // A failed insert returns before Commit, and disposing the uncommitted
                    // transaction rolls back the deletes and the inserts made so far.
                    if (!InsertTree(objEntity, iIndex++)) return false;
                }
                objTransaction.Commit();
            }
            return true;
        }

        /// <summary>
        /// Writes depth first, each parent before its children, and each child's index is its
        /// position among its siblings. For example, a root with three children is stored as root
        /// 0, then children 0, 1 and 2, each followed by its own subtree.
        /// </summary>
        private bool InsertTree(Entity objEntity, int iIndex)
        {
            if (!InsertEntityToDB(objEntity, iIndex)) return false;
            for (int i = 0; i < objEntity.EntityCollection.Count; i++)
            {
                if (!InsertTree(objEntity.EntityCollection[i], i)) return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts a row of the entity's values in its type's table; index is its place among
        /// its siblings (the Index property).
        /// </summary>
        public bool InsertEntityToDB(Entity objEntity, int index)
        {
            List<string> lstColumns = new List<string>();
            List<object> lstValues = new List<object>();
            // The columns come from PropertyDetails, framework properties first and then custom
            // ones, each group ordered by PropertyCode.
            foreach (PropertiesMetaData objProperty in GetPropertiesMetaData(enmPropertyType.FRAMEWORK, objEntity.EntityTypeCode))
            {
                lstColumns.Add(objProperty.PropertyName);
                // The Index column gets the sibling position, not the entity's own Index value.
                lstValues.Add(objProperty.PropertyName == "Index" ? index.ToString() : objEntity.GetPropertyValue(objProperty.PropertyName));
            }
            foreach (PropertiesMetaData objProperty in GetPropertiesMetaData(enmPropertyType.CUSTOM, objEntity.EntityTypeCode))
            {
                lstColumns.Add(objProperty.PropertyName);
                byte[] arrObjectValue = objEntity.GetPropertyValueAsObject<byte[]>(objProperty.PropertyName);
                // A custom property holding a byte array is stored as the prefix plus Base64, so
                // bytes 01 02 03 become "base64:AQID"; any other custom property is stored as its
                // text value.
                lstValues.Add(arrObjectValue != null ? OBJECT_VALUE_PREFIX + Convert.ToBase64String(arrObjectValue) : objEntity.GetPropertyValue(objProperty.PropertyName));
            }
            // A type code with no meta rows has no columns, and the entity is not written.
            if (lstColumns.Count == 0) return false;
            return Execute("INSERT INTO [" + objEntity.EntityType + "] (" + string.Join(", ", lstColumns.ConvertAll(c => "[" + c + "]").ToArray()) + ") VALUES (" + string.Join(", ", lstColumns.ConvertAll(c => "?").ToArray()) + ")", lstValues.ToArray());
        }

        public bool UpdatePropertyValue(Entity objEntity, string strPropertyName, string strPropertyValue)
        {
            // The row is matched by the entity's Id, and the property name is used as the column
            // name as given.
            return Execute("UPDATE [" + objEntity.EntityType + "] SET [" + strPropertyName + "] = ? WHERE [Id] = ?", strPropertyValue, objEntity.GetPropertyValue("Id"));
        }

        public object GetObjectPropertyValue(Entity entity, string propertyName)
        {
            DataTable objTable = Select("SELECT [" + propertyName + "] FROM [" + entity.EntityType + "] WHERE [Id] = ?", entity.GetPropertyValue("Id"));
            // Returns the raw cell: a prefixed Base64 text comes back undecoded, and a NULL column
            // comes back as DBNull.
            return objTable.Rows.Count > 0 ? objTable.Rows[0][0] : null;
        }

        /// <summary>
        /// The entity of the type with the GUID: a clone of the type's definition with the
        /// row's values, or null.
        /// </summary>
        public Entity GetEntity(int intEntityTypeCode, string strEntityGUID)
        {
            // The type code is first turned into its table name through EntityDetails, then the
            // row is looked up by Id; the first match is returned.
            EntityCollection objEntities = GetEntityCollection(GetEntityNameFromMetaData(intEntityTypeCode), "Id", strEntityGUID);
            return objEntities.Count > 0 ? objEntities[0] : null;
        }

        /// <summary>
        /// The entity of the root type (the configured root type code) stored in the file.
        /// </summary>
        public Entity GetRootEntity()
        {
            // No filter is applied, so the first row of the root type's table in insertion order
            // is returned.
            EntityCollection objEntities = GetEntityCollection(GetEntityNameFromMetaData(m_objIToolInfrastructure.GetIConfigMgr().GetRootEntityTypecode()), null);
            return objEntities.Count > 0 ? objEntities[0] : null;
        }

        public EntityCollection LoadAsDummyEntityCollection(string strTableName, string strParentId)
        {
            // Returns the rows whose ParentId holds the given parent's Id.
            return GetEntityCollection(strTableName, "ParentId", strParentId);
        }

        public EntityCollection GetEntityCollection(string strTableName, string strFilterProp, string strFilterValue)
        {
            // ORDER BY rowid returns rows in insertion order, which after UpdateEntityCollection
            // is sibling order.
            return ReadEntities(Select("SELECT * FROM [" + strTableName + "] WHERE [" + strFilterProp + "] = ? ORDER BY rowid", strFilterValue));
        }

        /// <summary>
        /// Entities of the table; the query is the WHERE clause (none when empty).
        /// </summary>
        public EntityCollection GetEntityCollection(string strTableName, string strQuery)
        {
            // The query text is appended after WHERE exactly as given.
            return ReadEntities(Select("SELECT * FROM [" + strTableName + "]" + (string.IsNullOrEmpty(strQuery) ? "" : " WHERE " + strQuery) + " ORDER BY rowid"));
        }

        private EntityCollection ReadEntities(DataTable objTable)
        {
            EntityCollection objEntities = new EntityCollection();
            IEntityMgr objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
            foreach (DataRow objRow in objTable.Rows)
            {
                // Each row's EntityTypeCode picks the definition to clone; rows whose code has no
                // definition are skipped.
                Entity objEntity = objIEntityMgr.CloneEntity(int.Parse(objRow["EntityTypeCode"].ToString()));
                if (objEntity == null) continue;
                foreach (DataColumn objColumn in objTable.Columns)
                {
                    // Reverses InsertEntityToDB: prefixed text is decoded back into a byte array
                    // object, other non-NULL cells become text values, and NULL cells keep the
                    // clone's default.
                    if (objRow[objColumn] != DBNull.Value && objRow[objColumn].ToString().StartsWith(OBJECT_VALUE_PREFIX))
                    {
                        objEntity.SetPropertyValueAsObject(objColumn.ColumnName, Convert.FromBase64String(objRow[objColumn].ToString().Substring(OBJECT_VALUE_PREFIX.Length)));
                    }
                    else if (objRow[objColumn] != DBNull.Value)
                    {
                        objEntity.SetPropertyValue(objColumn.ColumnName, objRow[objColumn].ToString());
                    }
                }
                objEntities.Add(objEntity);
            }
            return objEntities;
        }

        public bool DeleteRecord(string strEntityGUID, string strEntityType)
        {
            // Only the row with that Id is removed; child rows in other tables stay.
            return Execute("DELETE FROM [" + strEntityType + "] WHERE [Id] = ?", strEntityGUID);
        }

        #endregion

        #region Audit trail and counts

        public int GetRecordsCount(string strTableName)
        {
            return Convert.ToInt32(Select("SELECT COUNT(*) FROM [" + strTableName + "]").Rows[0][0]);
        }

        public bool InsertEvent(string strEventName, string strEntityID, string strEntityType, DateTime dtTime)
        {
            // Times are written in the sortable yyyy-MM-ddTHH:mm:ss form, without fractions of a
            // second.
            return Execute("INSERT INTO [Event_AT] ([EventName], [EntityID], [EntityType], [EventTime]) VALUES (?, ?, ?, ?)", strEventName, strEntityID, strEntityType, dtTime.ToString("s"));
        }

        public bool InsertEntityFrameworkEvent(string strEntityID, string strEntityName, string strEntityType, string strEvent, DateTime dtDateTime)
        {
            return Execute("INSERT INTO [EntityAddedOrRemoved_AT] ([EntityID], [EntityName], [EntityType], [Event], [EventTime]) VALUES (?, ?, ?, ?, ?)", strEntityID, strEntityName, strEntityType, strEvent, dtDateTime.ToString("s"));
        }

        public bool InsertPropertyValueChangeEvent(string strEntityID, string strEntityName, string strPropertyName, string strPropertyValue, DateTime dtDateTime)
        {
            return Execute("INSERT INTO [PropertyValueChanged_AT] ([EntityID], [EntityName], [PropertyName], [PropertyValue], [EventTime]) VALUES (?, ?, ?, ?, ?)", strEntityID, strEntityName, strPropertyName, strPropertyValue, dtDateTime.ToString("s"));
        }

        public bool InsertUserDetails(string strUserID, DateTime dtLogonTime, DateTime dtLogoffTime)
        {
            return Execute("INSERT INTO [UserManagement_AT] ([UserID], [LogonTime], [LogoffTime]) VALUES (?, ?, ?)", strUserID, dtLogonTime.ToString("s"), dtLogoffTime.ToString("s"));
        }

        /// <summary>
        /// The user's row whose logon time is the given one gets the logoff time.
        /// </summary>
        public bool UpdateUserDetails(string strUserId, DateTime dtLogonTime, DateTime dtLogoffTime)
        {
            // The logon time is compared as text in the same form InsertUserDetails wrote, so it
            // matches only to the second. Two logons by one user within the same second would both
            // get this logoff time.
            return Execute("UPDATE [UserManagement_AT] SET [LogoffTime] = ? WHERE [UserID] = ? AND [LogonTime] = ?", dtLogoffTime.ToString("s"), strUserId, dtLogonTime.ToString("s"));
        }

        public bool SaveTableRecordsCount(string strTableName, int iCount)
        {
            // INSERT OR REPLACE replaces a row that clashes on a unique key instead of failing.
            return Execute("INSERT OR REPLACE INTO [TableRecordsCount] ([TableName], [RecordsCount]) VALUES (?, ?)", strTableName, iCount);
        }

        #endregion

        #region Version, culture and meta data

        public bool UpdateCultureInfo(string strCultureInfo)
        {
            // With no WHERE clause, every version row gets the culture.
            return Execute("UPDATE [BRISARIAVersionInfo] SET [ToolCultureInfo] = ?", strCultureInfo);
        }

        public string GetCultureInfo()
        {
            DataTable objTable = Select("SELECT [ToolCultureInfo] FROM [BRISARIAVersionInfo]");
            // Returns the first row's culture, or null when the table is empty.
            return objTable.Rows.Count > 0 ? Convert.ToString(objTable.Rows[0][0]) : null;
        }

        public string GetVersionInfo()
        {
            BRISARIAVersionInfo objVersion = GetBRISARIAVersionInfo();
            return objVersion == null ? null : Convert.ToString(objVersion.BRISARIAReleaseVersion);
        }

        public BRISARIAVersionInfo GetBRISARIAVersionInfo()
        {
            DataTable objTable = Select("SELECT * FROM [BRISARIAVersionInfo]");
            if (objTable.Rows.Count == 0) return null;
            DataRow objRow = objTable.Rows[0];
            // Version texts that cannot be parsed come back as null Version values.
            return new BRISARIAVersionInfo(ToVersion(objRow["BRISARIAReleaseVersion"]), ToVersion(objRow["BRISARIAAssemblyVersion"]), ToVersion(objRow["ToolAssemblyVersion"]),
                Convert.ToString(objRow["ToolProjectBuildNumber"]), Convert.ToString(objRow["Id"]), Convert.ToString(objRow["ToolCultureInfo"]));
        }

        private static Version ToVersion(object objValue)
        {
            Version objVersion;
            // For example, "1.2.3" parses to version 1.2.3, while an empty cell or DBNull converts
            // to empty text and so gives null.
            return Version.TryParse(Convert.ToString(objValue), out objVersion) ? objVersion : null;
        }

        public IList<EntityMetaData> GetEntityMetaData()
        {
            List<EntityMetaData> lstMetaData = new List<EntityMetaData>();
            foreach (DataRow objRow in Select("SELECT [EntityTypeCode], [EntityType] FROM [EntityDetails] ORDER BY [EntityTypeCode]").Rows)
            {
                int iCode = Convert.ToInt32(objRow[0]);
                List<int> lstParents = new List<int>();
                // One extra query per type collects its parent codes; a type with no parent rows
                // gets an empty list.
                foreach (DataRow objParent in Select("SELECT [Parent_EntityTypeCode] FROM [ChildEntityDetails] WHERE [Child_EntityTypeCode] = ?", iCode).Rows)
                {
                    lstParents.Add(Convert.ToInt32(objParent[0]));
                }
                lstMetaData.Add(new EntityMetaData(iCode, lstParents, Convert.ToString(objRow[1])));
            }
            return lstMetaData;
        }

        public string GetEntityNameFromMetaData(int iEntityTypeCode)
        {
            DataTable objTable = Select("SELECT [EntityType] FROM [EntityDetails] WHERE [EntityTypeCode] = ?", iEntityTypeCode);
            return objTable.Rows.Count > 0 ? Convert.ToString(objTable.Rows[0][0]) : null;
        }

        public IList<PropertiesMetaData> GetPropertiesMetaData(enmPropertyType ePropertyType)
        {
            // Ordering by PropertyCode keeps each entity's properties in definition order, since
            // each code is a start value plus the property's position.
            return ReadPropertiesMetaData(Select("SELECT * FROM [PropertyDetails] WHERE [PropertyType] = ? ORDER BY [PropertyCode]", (int)ePropertyType));
        }

        public IList<PropertiesMetaData> GetPropertiesMetaData(enmPropertyType ePropertyType, int iEntityTypeCode)
        {
            return ReadPropertiesMetaData(Select("SELECT * FROM [PropertyDetails] WHERE [PropertyType] = ? AND [EntityTypeCode] = ? ORDER BY [PropertyCode]", (int)ePropertyType, iEntityTypeCode));
        }

        public PropertiesMetaData GetPropertyMetaData(enmPropertyType ePropertyType, int iEntityTypeCode, int iPropertyCode)
        {
            IList<PropertiesMetaData> lstMetaData = ReadPropertiesMetaData(Select("SELECT * FROM [PropertyDetails] WHERE [PropertyType] = ? AND [EntityTypeCode] = ? AND [PropertyCode] = ?", (int)ePropertyType, iEntityTypeCode, iPropertyCode));
            return lstMetaData.Count > 0 ? lstMetaData[0] : null;
        }

        private static IList<PropertiesMetaData> ReadPropertiesMetaData(DataTable objTable)
        {
            List<PropertiesMetaData> lstMetaData = new List<PropertiesMetaData>();
            foreach (DataRow objRow in objTable.Rows)
            {
                // Columns are read by name, so the PropertyDetails table that CreateTemplateDB
                // fills must keep these column names.
                lstMetaData.Add(new PropertiesMetaData(Convert.ToInt32(objRow["PropertyCode"]), Convert.ToInt32(objRow["EntityTypeCode"]), Convert.ToString(objRow["PropertyName"]),
                    Convert.ToString(objRow["DataType"]), (enmPropertyType)Convert.ToInt32(objRow["PropertyType"])));
            }
            return lstMetaData;
        }

        /// <summary>
        /// The entity table's rows with the listed columns ("[A],[B]"), named after the entity.
        /// </summary>
        public DataTable SelectEntityTable(string strEntityName, string strPropertiesString)
        {
            // The leading comma of the list is trimmed, so ",[Id],[Name]" selects [Id],[Name].
            DataTable objTable = Select("SELECT " + strPropertiesString.TrimStart(',') + " FROM [" + strEntityName + "]");
            objTable.TableName = strEntityName;
            return objTable;
        }

        public DataTable SelectChildEntityDetailsTable(int iParentEntityTypeCode)
        {
            return Select("SELECT * FROM [ChildEntityDetails] WHERE [Parent_EntityTypeCode] = ?", iParentEntityTypeCode);
        }

        /// <summary>
        /// Writes the table's added rows into the entity table (the listed columns).
        /// </summary>
        public bool UpdateEntityTable(string strEntityName, string strPropertiesString, DataTable objUpdatedDataTable)
        {
            try
            {
                using (SqliteTransaction objTransaction = m_objConnection.BeginTransaction())
                {
                    // Uses the same list format as SelectEntityTable. The brackets are stripped
                    // only to read the DataRow's column; the INSERT uses the bracketed names.
                    string[] arrColumns = strPropertiesString.TrimStart(',').Split(',');
                    foreach (DataRow objRow in objUpdatedDataTable.Rows)
                    {
                        // Only rows in the Added state are inserted; modified and deleted rows are
                        // ignored.
                        if (objRow.RowState != DataRowState.Added) continue;
                        List<object> lstValues = new List<object>();
                        foreach (string strColumn in arrColumns)
                        {
                            lstValues.Add(objRow[strColumn.Trim('[', ']')]);
                        }
                        Execute(m_objConnection, "INSERT INTO [" + strEntityName + "] (" + string.Join(",", arrColumns) + ") VALUES (" + string.Join(",", Array.ConvertAll(arrColumns, c => "?")) + ")", lstValues.ToArray());
                    }
                    objTransaction.Commit();
                }
                // Accepting changes after the commit turns the Added rows into unchanged ones, so
                // a second call does not insert them again. After a failure this step is skipped
                // and the rows stay Added.
                objUpdatedDataTable.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                HandleInfo("UpdateEntityTable", ex.Message);
                return false;
            }
        }

        #endregion
    }
}
