/*
 * Holds the parameters for a database connection; every field starts as an empty string, so unset
 * values read as empty rather than null.
 */
namespace ToolFramework
{
    public class DatabaseCredentials
    {
        public string DataSource;
        public string Username;
        public string Password;
        public string IntegratedSecurity;
        public string AttachDBFilename;
        /// <summary>
        /// This is a separate field, and nothing here builds it from the other fields.
        /// </summary>
        public string strConnectionString;       
        public string Provider;
        public string Database;

        public DatabaseCredentials()
        {
            DataSource = "";
            Username = "";
            Password = "";
            IntegratedSecurity = "";
            AttachDBFilename = "";
            strConnectionString = "";
            Provider = "";
            Database = "";
        }
    }
}
