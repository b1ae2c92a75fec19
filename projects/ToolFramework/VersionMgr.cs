/*
 * Holds the link to the tool infrastructure and the localization pair, and answers every version
 * query with a fixed value. No file is opened or compared, so the results never depend on the
 * arguments. Connect must come before Initialize, which succeeds only when a non-null
 * infrastructure was passed in.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace ToolFramework
{
    /// <summary>
    /// Versions of the framework, the plug-in and project files. Project files are not checked:
    /// every project file is taken as current, needing no migration, and the tool always loads.
    /// </summary>
    public class VersionMgr : IVersionMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;

        /// <summary>
        /// Stores the reference as given, so a null argument is kept and later makes Initialize
        /// return false.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        public void ClearReport() {  }

        public System.Data.DataTable GetReport() { return default(System.Data.DataTable); }

        public int ValidProjectFileVersionAndCulture(string strFileName) { return 0; }

        public bool CheckVersionNumbers(string strFileName, System.Version objFrameWorkVrsn, System.Version objPluginVrsn, bool bMadatory) { return false; }

        public BRISARIAVersionInfo OpenBRISARIAVersionInfo { get { return default(BRISARIAVersionInfo); } }

        public BRISARIAVersionInfo CurrentBRISARIAVersionInfo { get { return default(BRISARIAVersionInfo); } }

        public bool IsMigrationRequired(string strProjFilePath, out int iCompareResult) { iCompareResult = default(int); return false; }

        public bool CanLoadTool() { return true; }

        public System.Data.DataTable GetMissMatchedFiles() { return default(System.Data.DataTable); }

        /// <summary>
        /// True only after Connect received a non-null infrastructure; nothing else is set up here.
        /// </summary>
        public bool Initialize() { return m_objIToolInfrastructure != null; }

        public bool Uninitialize() { return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Culture and resources are replaced together: if either argument is null, the
            // previous pair stays in place.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) {  }

    }
}
