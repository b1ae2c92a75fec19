/*
 * Event data for the end of a project migration, carrying its MigrationResult.
 */
using System;

namespace ToolFramework
{
    public class ProjectMigrationEndEventArgs : EventArgs
    {
        public MigrationResult MigrationResult { get; set; }       
    }
}
