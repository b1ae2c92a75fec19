/*
 * Saves a new project, rewrites the release version stored in its SQLite file to an older value,
 * then reopens it through the project manager so the migration runs. The scenario returns six
 * values: whether the open succeeded, the tree before and after, and the backup file left in the
 * host folder. It also returns the text of a migration log written since the open began, and the
 * version recorded afterwards.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>A project file of another version is migrated when it is opened.</summary>
    public class MigrationTests
    {
        [Fact]
        public void OlderProjectIsMigratedWithBackupAndLog()
        {
            string[] arrResult = Host.Run(OpenOlderProject);
            Assert.Equal("True", arrResult[0]);
            Assert.Equal(arrResult[1], arrResult[2]);
            // The backup name is the project name, a bracketed stamp of six dash-separated numeric
            // groups, then .wtp.
            Assert.Matches(@"^Old_\[\d\d-\d\d-\d{4}-\d\d-\d\d-\d\d\]\.wtp$", arrResult[3]);
            Assert.Contains("Migration Process Completed", arrResult[4]);
            Assert.Equal("1.0.0.0", arrResult[5]);
        }

        private static string[] OpenOlderProject(HostRunner objHost)
        {
            string strSaved = HostRunner.Tree(objHost.NewProject("Old"));
            string strPath = objHost.ProjectMgr.GetActiveDatabaseName();
            objHost.ProjectMgr.CloseProject();
            // The file as an earlier release of the tool wrote it.
            using (DbConnection objConnection = (DbConnection)Activator.CreateInstance(Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite"), "Data Source=" + strPath))
            {
                objConnection.Open();
                DbCommand objCommand = objConnection.CreateCommand();
                objCommand.CommandText = "UPDATE [BRISARIAVersionInfo] SET [BRISARIAReleaseVersion] = '0.9.0.0'";
                objCommand.ExecuteNonQuery();
            }
            // Set one second early so that a log whose write time is rounded down still passes the
            // filter.
            DateTime dtStart = DateTime.Now.AddSeconds(-1);
            bool bOpened = objHost.ProjectMgr.OpenProject(strPath);
            // Any file in the host folder other than the project file counts as the backup.
            string strBackup = Directory.GetFiles(objHost.Folder).Select(Path.GetFileName).FirstOrDefault(f => f != "Old.wtp");
            // Only logs in the program's folder that were written after the start time are read;
            // the first match is returned.
            string strLog = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Migration_*.log").Where(f => File.GetLastWriteTime(f) >= dtStart).Select(File.ReadAllText).FirstOrDefault();
            // The tree after the open is read only if the open succeeded. Otherwise it is null and
            // the tree equality check fails.
            return new[] { bOpened.ToString(), strSaved, bOpened ? HostRunner.Tree(objHost.ProjectMgr.GetActiveProject()) : null, strBackup, strLog,
                Convert.ToString(objHost.Infrastructure.GetIDAM().GetBRISARIAVersionInfo().BRISARIAReleaseVersion) };
        }
    }
}
