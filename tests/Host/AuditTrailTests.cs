/*
 * Creates a new project through the host, closes it, then opens its SQLite file directly and joins
 * every EventName in the Event_AT table into one comma-separated string. The test expects the
 * new-file event to be among them.
 */
using System;
using System.Data.Common;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>The audit trail writes the framework's events into the project database.</summary>
    public class AuditTrailTests
    {
        [Fact]
        public void NewProjectEventsAreRowsOfTheProjectDatabase()
        {
            string[] arrResult = Host.Run(NewProjectAudit);
            Assert.Contains("CreateNewFileCompleted", arrResult[0]);
        }

        private static string[] NewProjectAudit(HostRunner objHost)
        {
            objHost.NewProject("Audited");
            string strPath = objHost.ProjectMgr.GetActiveDatabaseName();
            objHost.ProjectMgr.CloseProject();
            // The SQLite provider is loaded by name through reflection, so the test needs no
            // compile-time reference to Mono.Data.Sqlite.
            using (DbConnection objConnection = (DbConnection)Activator.CreateInstance(Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite"), "Data Source=" + strPath))
            {
                objConnection.Open();
                DbCommand objCommand = objConnection.CreateCommand();
                // On an empty table group_concat returns NULL, Convert.ToString turns that into an
                // empty string, and the Contains check then fails.
                objCommand.CommandText = "SELECT group_concat([EventName], ',') FROM [Event_AT]";
                return new[] { Convert.ToString(objCommand.ExecuteScalar()) };
            }
        }
    }
}
