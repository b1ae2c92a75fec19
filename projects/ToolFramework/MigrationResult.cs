using System;

namespace ToolFramework
{
    /// <summary>
    /// Result and status of the migration task.    
    /// </summary>
    public struct MigrationResult
    {
        /// <summary>
        /// True if migration is successful, false otherwise.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// A string object to save the corresponding message, for display purpose.
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// Reason for migration success/failure.
        /// </summary>
        public MigrationStatus Status { get; set; }
    }
}
