/*
 * Helpers for DoMigrate. One builds the bracketed column list used to select and update entity
 * tables. The other builds a connect string for an MDB or MDF file from the plugin's database
 * credentials and, as a side effect, picks the template database path for CreateDB.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ToolFramework
{
	/// <summary>
	/// Summary description for DataClass.
	/// </summary>
	public partial class MigrationMgr : IMigrationMgr
	{
		
		#region Private Methods
		/// <summary>
		/// This function returns related entity properties as string
		/// </summary>
		/// <param name="frameworkProperties">Framework properties of an entity</param>
		/// <param name="customProperties">Custom properties of an entity</param>
		/// <returns>array of entity properties as string</returns>
		private string ConstructPropertiesString(System.Collections.Generic.IList<PropertiesMetaData> objFrameworkProperties,System.Collections.Generic.IList<PropertiesMetaData> objCustomProperties)
		{
			// Example: framework properties Id and Name plus custom Color give
			// "[Id],[Name],[Color]".
			string propertiesString = string.Empty;	
			for(int i=0;i<objFrameworkProperties.Count;i++)
			{
				propertiesString += "["+objFrameworkProperties[i].PropertyName+"]";
				if(i < objFrameworkProperties.Count - 1)
				{
                    propertiesString += ",";
				}						
			}
			// Each custom name is preceded by a comma, which joins it to the framework list.
			for(int i=0;i<objCustomProperties.Count;i++)
			{
				propertiesString+=",";
				propertiesString+="["+objCustomProperties[i].PropertyName+"]";
			}

			return propertiesString;
		}

        /// <summary>
        /// Constructs the connect string.
        /// </summary>
        /// <param name="strFilePath">The STR file path.</param>
        /// <param name="enmProjectStorageType">Type of the enm project storage.</param>
        /// <returns></returns>
		private string ConstructConnectString(string strFilePath, enmProjectStorageType enmProjectStorageType)
		{
			// Returns null for an empty path, for a storage type other than MDB or MDF, or when
			// the credentials checks below fail.
			string connectString = null;

			if(!string.IsNullOrEmpty(strFilePath))
			{
				string strUserName = Constants.EMPTY_STRING;
				string strPassword = Constants.EMPTY_STRING;

				// The credentials are fetched again on each access; with none, the user name and
				// password stay empty and no connect string is built.
				if(m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials() != null)
				{
					strUserName = m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Username;
					strPassword = m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Password;
				}

				switch(enmProjectStorageType)
				{
					case enmProjectStorageType.PROJECT_TYPE_MDB:
						m_strTemplateDBPath = Constants.STRING_TOOLMASTERDB_MDB;

                        // MDB needs only a non-empty password. The configured connection string is
                        // used, and when its DataSource is empty the file path is written into the
                        // "Data Source=;" placeholder.
                        if (strPassword != Constants.NULL_STRING && strPassword != Constants.EMPTY_STRING)
                        {
                            connectString = m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().strConnectionString;
                            if (string.IsNullOrEmpty(m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().DataSource))
                            {
                                connectString = connectString.Replace("Data Source=;", "Data Source=" + strFilePath + ";");
                            }
                        }
                        break;

					case enmProjectStorageType.PROJECT_TYPE_MDF:

						m_strTemplateDBPath = Constants.STRING_TOOLMASTERDB_MDF;

						// MDF needs both a user name and a password; the file path fills an empty
						// "AttachDBFilename=;" entry in the same way.
						if(!(strPassword == Constants.NULL_STRING || strPassword == Constants.EMPTY_STRING || strUserName == Constants.EMPTY_STRING || strUserName == Constants.NULL_STRING))
						{
							connectString = m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().strConnectionString;
                            if (string.IsNullOrEmpty(m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().AttachDBFilename))
							{
                                connectString = connectString.Replace("AttachDBFilename=;", "AttachDBFilename=" + strFilePath + ";");
							}
						}
						break;
				}
			}

			return connectString;
        }
        #endregion
	}
}
