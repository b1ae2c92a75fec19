using System;
using System.Linq;

namespace ToolFramework
{
    /// <summary>
    /// Raised before a project is migrated; handlers may set Cancel to override migration or
    /// HideBRISARIAMigrationAlert to suppress the later version prompt.
    /// </summary>
    public class ProjectMigrationStartEventArgs : EventArgs
    {
        /// <summary>
        /// Open project version.
        /// </summary>
        public BRISARIAVersionInfo OpenProjectVersion { get; set; }

        /// <summary>
        /// Current project version
        /// </summary>
        public BRISARIAVersionInfo CurrentProjectVersion { get; set; }

        /// <summary>
        /// Gets or sets if the subsequent project version prompt should not be shown from BRISARIA.
        /// </summary>
        public bool HideBRISARIAMigrationAlert { get; set; }

        /// <summary>
        /// Migration message.
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// True if, clients would like to override migration, false otherwise.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
