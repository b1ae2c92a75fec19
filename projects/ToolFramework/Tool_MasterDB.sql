-- The project database's own tables (the template Tool_MasterDB.mdb is made from this file at
-- first use, with one table per entity type of the entity definitions added). SQLite.
CREATE TABLE [BRISARIAVersionInfo] ([Id] TEXT, [BRISARIAReleaseVersion] TEXT, [BRISARIAAssemblyVersion] TEXT, [ToolAssemblyVersion] TEXT, [ToolProjectBuildNumber] TEXT, [ToolCultureInfo] TEXT);
CREATE TABLE [EntityDetails] ([EntityTypeCode] INTEGER PRIMARY KEY, [EntityType] TEXT);
CREATE TABLE [ChildEntityDetails] ([Parent_EntityTypeCode] INTEGER, [Child_EntityTypeCode] INTEGER, [Child_Table_Name] TEXT);
CREATE TABLE [PropertyDetails] ([PropertyCode] INTEGER, [EntityTypeCode] INTEGER, [PropertyName] TEXT, [DataType] TEXT, [PropertyType] INTEGER);
CREATE TABLE [Event_AT] ([EventName] TEXT, [EntityID] TEXT, [EntityType] TEXT, [EventTime] TEXT);
CREATE TABLE [EntityAddedOrRemoved_AT] ([EntityID] TEXT, [EntityName] TEXT, [EntityType] TEXT, [Event] TEXT, [EventTime] TEXT);
CREATE TABLE [PropertyValueChanged_AT] ([EntityID] TEXT, [EntityName] TEXT, [PropertyName] TEXT, [PropertyValue] TEXT, [EventTime] TEXT);
CREATE TABLE [UserManagement_AT] ([UserID] TEXT, [LogonTime] TEXT, [LogoffTime] TEXT);
CREATE TABLE [TableRecordsCount] ([TableName] TEXT PRIMARY KEY, [RecordsCount] INTEGER);
