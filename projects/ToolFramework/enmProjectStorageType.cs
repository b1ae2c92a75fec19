namespace ToolFramework
{
    /// <summary>
    /// Where a project is stored. The files name each kind three ways (storage, connection class, project type); the spellings of one kind share its value.
    /// </summary>
    public enum enmProjectStorageType
    {
        XML,
        MsAccessDatabase,
        MsSqlServerDatabase,
        Null,
        MSXML2_DOM_XML_ACCESS = XML,
        System_Data_OleDb_OleDbConnection = MsAccessDatabase,
        System_Data_SqlClient_SqlConnection = MsSqlServerDatabase,
        PROJECT_TYPE_XML = XML,
        PROJECT_TYPE_MDB = MsAccessDatabase,
        PROJECT_TYPE_MDF = MsSqlServerDatabase
    }
}
