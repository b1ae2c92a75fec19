/*
 * Extends the data access layer with creating a database from a template and with OleDb readers
 * over entities and parent and child type relations. An OleDbDataReader keeps its connection in
 * use until it is closed.
 */
using System.Data.OleDb;

namespace ToolFramework
{
    public interface IMSAccessDAL : IDataAccessLayer
    {
        bool CreateDB(string strTemplateDBPath, string strProjectDBPath);

        OleDbDataReader GetEntity(string strEntityType, string strEntityGUID, string strProperties);

        OleDbDataReader GetChildEntityTableNames(int intParentEntityTypeCode);

        OleDbDataReader GetChildEntityTypeCodes(int intParentEntityTypeCode);

        OleDbDataReader GetParentEntityTypeCodes(int intChildEntityTypeCode);

        OleDbDataReader GetEntityCollectionWithProperties(string strProperties, string strTableName, string strParentId);
    }
}
