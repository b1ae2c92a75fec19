/*
 * Contract for project migration: CheckAndMigrate examines a project file with the help of a
 * version manager, WriteMigrationLog records typed messages, and start and end events let
 * listeners follow the run.
 */
using System;

namespace ToolFramework
{
    public interface IMigrationMgr : IMgr, ILocalizable , IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);

        // Below to be called just after loading all the managers
        bool CheckAndMigrate(string FilePath, IVersionMgr versionMgr);
        void WriteMigrationLog(enmLogType eLogType, string strMessage);
        #region Events

        event Action<object, ProjectMigrationStartEventArgs> ProjectMigrationStart;

        event Action<object, ProjectMigrationEndEventArgs> ProjectMigrationEnd;

        #endregion
    }
}
