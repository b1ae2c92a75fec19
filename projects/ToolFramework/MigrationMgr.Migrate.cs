/*
 * Migrates a project database file to the current schema. CheckAndMigrate decides whether to run,
 * either through a dialog or through the ProjectMigrationStart event, and reports the outcome
 * through ProjectMigrationEnd. DoMigrate copies the file to a time-stamped backup, reads each
 * entity's metadata, filtered rows and child-entity table from that backup, recreates the original
 * path from a template database, and reads the same details from the new file. MigrateEntityTable
 * then copies each old row into the new table column by column, matching properties by code. The
 * previous and current snapshots live in paired dictionaries keyed by entity type code, so
 * DoMigrate must fill them before MigrateEntityTable reads them; Connect and Localize must run
 * before CheckAndMigrate, which needs the plugin container and resource manager they set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.IO;
using System.Threading;
using System.Resources;
using System.Globalization;

namespace ToolFramework
{
    /// <summary>
    /// Summary description for DBMigration.
    /// </summary>
    public partial class MigrationMgr : IMigrationMgr, IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Raised by CheckAndMigrate only on the automatic-migration path, before DoMigrate runs,
        /// so handlers can decide whether and how it runs.
        /// </summary>
        public event Action<Object, ProjectMigrationStartEventArgs> ProjectMigrationStart;
        /// <summary>
        /// Raised after the automatic path finishes, including a cancelled run, carrying the
        /// MigrationResult; the dialog path never raises it.
        /// </summary>
        public event Action<Object, ProjectMigrationEndEventArgs> ProjectMigrationEnd;

        #region private members        
        /// <summary>
        /// Set by Connect; DoMigrate and ConstructConnectString get the data access manager, config
        /// manager and plugin container through it.
        /// </summary>
        private IToolInfrastructure m_objIToolsInfrastructure;
        private IMainFrame m_objIMainFrame;
        private IPluginContainer m_objIPluginContainer;
        private IExceptionMgr m_objIExceptionMgr;
        private IConfigMgr m_objIConfigMgr;
        private IProjectMgr m_objIProjectMgr;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        private string m_strFileName;
        private System.Xml.XmlTextReader m_objReader;

        /// <summary>
        /// Assigned as a side effect of ConstructConnectString according to storage type, and read
        /// by CreateDB, so a connect string must be built before CreateDB is called.
        /// </summary>
        private string m_strTemplateDBPath;//Toolmaster.mdb path to create new project if schema changed
       
        //Previous version details
        private System.Collections.Generic.IList<EntityMetaData> m_objPrevEntityDetails;
        /// <summary>
        /// Keyed by entity type code and filled in DoMigrate from the backup copy;
        /// MigrateEntityTable reads these lists to know which old columns to copy for each entity.
        /// </summary>
        private Dictionary<int, System.Collections.Generic.IList<PropertiesMetaData>> m_objPrevEntityCustomProperties;
        private Dictionary<int, System.Collections.Generic.IList<PropertiesMetaData>> m_objPrevEntityFWProperties;
        /// <summary>
        /// Filtered rows of each old entity table, keyed by entity type code; the data-porting loop
        /// in DoMigrate walks these keys to choose which entities to migrate.
        /// </summary>
        private Dictionary<int, DataTable> m_objPrevEntityTables;
        /// <summary>
        /// Child-entity details read from the backup copy for each entity type code, collected
        /// alongside the other previous-version data.
        /// </summary>
        private Dictionary<int, DataTable> m_objPrevChildEntityDetailsTable;

        //Current version details
        private System.Collections.Generic.IList<EntityMetaData> m_objNewEntityDetails;
        /// <summary>
        /// Current-schema counterpart of the previous dictionaries, read from the freshly created
        /// database; MigrateEntityTable uses these lists to build the column filter for its final
        /// update.
        /// </summary>
        private Dictionary<int, System.Collections.Generic.IList<PropertiesMetaData>> m_objNewEntityCustomProperties;
        private Dictionary<int, System.Collections.Generic.IList<PropertiesMetaData>> m_objNewEntityFWProperties;
        /// <summary>
        /// Rows selected from each new entity table; MigrateEntityTable appends the migrated rows
        /// to these tables before writing them back.
        /// </summary>
        private Dictionary<int, DataTable> m_objNewEntityTables;
        /// <summary>
        /// Child-entity details per type code; MigrateEntityTable builds the value of property code
        /// 1007 from its Child_Table_Name column.
        /// </summary>
        private Dictionary<int, DataTable> m_objNewChildEntityDetailsTable;

        /// <summary>
        /// Created fresh at the start of each DoMigrate and set to null at its normal end;
        /// WriteMigrationLog writes nothing while it is null.
        /// </summary>
        private Logger m_objMigrationLog;        

        #endregion

        #region public members
        /// <summary>
        /// Filled by DoMigrate from the backup copy. CheckAndMigrate builds the start event
        /// arguments before DoMigrate runs, so there it holds the value from an earlier run, or
        /// null.
        /// </summary>
        private BRISARIAVersionInfo m_objPreBRISARIAVersion;
        private BRISARIAVersionInfo m_objCurrentBRISARIAVersion;
        /// <summary>
        /// Created only on the automatic path when the alert is not hidden; worker_DoWork shows it
        /// modally on a background thread.
        /// </summary>
        private WaitDialog waitDialog = null;

        /// <summary>
        /// Both come from GetIDAM in DoMigrate. The old one is opened on the backup copy and closed
        /// after reading; the new one is then opened on the recreated file.
        /// </summary>
        private IDataAccessManager m_objOldIDAM = null;
        private IDataAccessManager m_objNewIDAM = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MigrationMgr()
        {
            // Used as the source name in every HandleInfo report from DoMigrate.
            m_strFileName = "MigrationManager";
        }

        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="objIToolInfrastructure"></param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // The reference is stored even when it is null, but the other services are resolved
            // only for a non-null value and stay unset otherwise.
            m_objIToolsInfrastructure = objIToolInfrastructure;
            if (m_objIToolsInfrastructure != null)
            {
                m_objIMainFrame = m_objIToolsInfrastructure.GetIMainFrame();
                m_objIExceptionMgr = m_objIToolsInfrastructure.GetIExceptionMgr();
                m_objIConfigMgr = m_objIToolsInfrastructure.GetIConfigMgr();
                // CheckAndMigrate queries m_objIPluginContainer for the plugin, so this call must
                // have happened first.
                m_objIPluginContainer = m_objIToolsInfrastructure.GetIPluginMgr().GetIPluginContainer();
                m_objIProjectMgr = m_objIPluginContainer.GetIProjectMgr();
            }
        }

        /// <summary>
        /// This function is called to check whether migration from one version of BRISARIA DB to another version is needed.
        /// If migration IS needed, then it will check with user whether they want to migrate or NOT.
        /// </summary>
        /// <param name="FilePath">Old DB FIle Path</param>
        /// <param name="versionMgr">Version Manager</param>
        /// <returns>Boolean. If true then Migration is needed, else false</returns>
        public bool CheckAndMigrate(string FilePath, IVersionMgr versionMgr)
        {
            // Stays false unless the user answers Yes or an automatic DoMigrate reports Result
            // true.
            bool migrationNeeded = false;
            MigrationDialog objMigrationDialog = null;
            String dialogHeader = m_objRM.GetString("MIGRATION_TITLE");
            // The result reported in the end event when nothing overwrites it; a cancel changes
            // only its Status.
            MigrationResult objMigrationResult = new MigrationResult { Message = "Migration not started.", Result = false, Status = MigrationStatus.NOT_STARTED };
            // On the manual path the MigrationDialog receives this manager and the version
            // manager, and only its Yes answer is recorded here; this branch does not call
            // DoMigrate and raises no migration events.
            if (m_objIPluginContainer.GetIPlugin().IsAutoDBMigrationNeeded() == false)
            {
                objMigrationDialog = new MigrationDialog(dialogHeader, FilePath, this, versionMgr);
                objMigrationDialog.MigrationStatus = m_objRM.GetString("PROJECT_VERSION_NOTMATCH_WANT_TO_MIGRATE");
                DialogResult MigrationOption = objMigrationDialog.ShowDialog();
                if (MigrationOption == DialogResult.Yes)
                {
                    migrationNeeded = true;
                }
                objMigrationDialog = null;
            }
            else
            {
                // Handlers can set Cancel to stop the migration, or set HideBRISARIAMigrationAlert to
                // run it without the wait dialog.
                ProjectMigrationStartEventArgs eventArgs = new ProjectMigrationStartEventArgs() { HideBRISARIAMigrationAlert = false, Cancel = false, CurrentProjectVersion = m_objCurrentBRISARIAVersion, OpenProjectVersion = m_objPreBRISARIAVersion, Message = m_objRM.GetString("PROJECT_VERSION_NOTMATCH_WANT_TO_MIGRATE") };
                if (ProjectMigrationStart != null)
                {

                    ProjectMigrationStart(this, eventArgs);
                }

                // A cancel skips DoMigrate altogether and only sets the status of the default
                // result to USER_CANCEL.
                if (eventArgs.Cancel == false)
                {
                    if (eventArgs.HideBRISARIAMigrationAlert == false)
                    {
                        waitDialog = new WaitDialog(dialogHeader, m_objRM.GetString("SILENTMODE_MIGRATION_MESSAGE"));

                        // The wait dialog runs modally on a worker thread so that DoMigrate can
                        // run on the calling thread while the dialog is displayed.
                        System.ComponentModel.BackgroundWorker worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                        // Set from the dialog's Shown event, which fires on the worker thread once
                        // the form is visible.
                        ManualResetEvent dialogShown = new ManualResetEvent(false);
                        waitDialog.Shown += delegate { dialogShown.Set(); };
                        worker.RunWorkerAsync();

                        // Runs synchronously on the calling thread while the worker thread keeps
                        // the wait dialog up.
                        objMigrationResult = DoMigrate(FilePath);


                        Action act = delegate
                        {
                            waitDialog.Hide();
                        };

                        // Waits until the dialog has been shown so that Hide is never sent to a
                        // form that is not yet visible; if DoMigrate finishes first, this blocks
                        // until Shown fires.
                        dialogShown.WaitOne();

                        // The form was created on the worker thread, so Hide is normally
                        // marshalled there with BeginInvoke, which returns without waiting; hiding
                        // the modal form ends its ShowDialog call and lets the worker finish.
                        if (waitDialog.InvokeRequired)
                        {
                            waitDialog.BeginInvoke(act);
                        }
                        else
                        {
                            act();
                        }
                    }
                    else
                    {
                        //Migrate Silent Mode
                        objMigrationResult = DoMigrate(FilePath);
                    }

                    // DoMigrate reports Result true whenever it gets past all of its early
                    // returns, even when it completed with errors.
                    migrationNeeded = objMigrationResult.Result;
                }
                else
                {
                    objMigrationResult.Status = MigrationStatus.USER_CANCEL;
                }

                // On this path the end event is raised for completed, failed and cancelled runs
                // alike.
                ProjectMigrationEndEventArgs endProjectMigrationEventArgs = new ProjectMigrationEndEventArgs()
                {
                    MigrationResult = objMigrationResult
                };

                if (ProjectMigrationEnd != null)
                {
                    ProjectMigrationEnd(this, endProjectMigrationEventArgs);
                }
            }

            return migrationNeeded;
        }

        /// <summary>
        /// Worker thread delegate fn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Blocks the worker thread in the dialog's own message loop until CheckAndMigrate
            // hides the form.
            waitDialog.ShowDialog();
        }

        #region Migration and Data Porter
        /// <summary>
        /// This function is called to perform Migration if user selects Migration option
        /// </summary>
        /// <param name="strFilePath">Old DB FIle Path</param>
        /// <returns>Boolean</returns>
        internal MigrationResult DoMigrate(string strFilePath)
        {
            // Holds the result of the latest open or create call; the finally block below closes
            // the new connection only when it is false.
            bool bReturn = false;

            const string strFunctionName = "DoMigrate";

            //Backup User DB mdb/mdf file before starting the migration process.
            m_objMigrationLog = new Logger("Migration_", string.Empty);
            m_objMigrationLog.WriteLog(enmLogType.INFORMATION, "Migration Process Started");

            // Collects failures from each entity table and from the culture update with &=. A
            // single false reports the run as completed with errors, but Result is still true.
            bool migrationStatus = true;
            string strBackupFile = null;

            //*********Taking Database File Backup Started*********
            try
            {
                if (File.Exists(strFilePath))
                {
                    // Closes the current connection so the file is not held open while it is
                    // copied.
                    m_objIToolsInfrastructure.GetIDAM().CloseDBConnection();

                    // The suffix has the form _[MM-dd-yyyy-HH-mm-ss] in local time, so backups
                    // differ by the second; the Copy below overwrites a backup made in the same
                    // second.
                    string datetime = string.Format("_[{0:MM-dd-yyyy-HH-mm-ss}]", System.DateTime.Now);

                    string fileName = Path.GetFileNameWithoutExtension(strFilePath);

                    //If file name already contains ProjectFileName_[MM-dd-yyyy-HH-mm-ss], Remove it and only append the latest date as suffix
                    if (fileName.Contains("_["))
                    {
                        // IndexOf finds the first "_[", so a name such as Project_[x]_[y] is cut
                        // back to Project, and the new backup carries only one stamp.
                        int index = fileName.IndexOf("_[");

                        fileName = fileName.Substring(0, index);

                        // A name that starts with "_[" would be cut to nothing, so Backup is used
                        // as the base name instead.
                        if (string.IsNullOrWhiteSpace(fileName))
                        {
                            fileName = "Backup";
                        }
                    }

                    // The backup is written to the same folder as the original, with the same
                    // extension.
                    strBackupFile = Path.Combine(Path.GetDirectoryName(strFilePath), fileName + datetime + Path.GetExtension(strFilePath));

                    // If the source file does not exist, no backup is made and strBackupFile stays
                    // null. Both connection strings are then built from paths that may be missing.
                    File.Copy(strFilePath, strBackupFile, true);
                }
            }
            catch (Exception ex)
            {
                // Any copy failure aborts the run before the original file is touched.
                m_objMigrationLog.WriteLog(enmLogType.ERROR, "Problem while taking Backup of DB file. " + ex.ToString());

                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, ex, enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                return new MigrationResult { Result = false, Message = "", Status = MigrationStatus.MIGRATION_ERROR };
            }

            //*********Taking Database File Backup Completed*********

            //*********Reading Old and New DB Schema Started*********
            enmProjectStorageType enmProjectStorageType = m_objIToolsInfrastructure.GetIConfigMgr().GetProjectStorageType();

            // Only MDB and MDF projects are migrated. XML and any other storage type return
            // MIGRATION_NOT_SUPPPORTED and leave the file unchanged.
            switch (enmProjectStorageType)
            {
                case enmProjectStorageType.PROJECT_TYPE_XML:
                    m_objMigrationLog.WriteLog(enmLogType.ERROR, "XML Migration is NOT Supported");

                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATION_ERROR"), enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                    return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_NOT_SUPPPORTED };
                    
                case enmProjectStorageType.PROJECT_TYPE_MDB:
                case enmProjectStorageType.PROJECT_TYPE_MDF:

                    try
                    {
                        string strMigratedDBConnectString, strBackupDBConnectString;

                        string strCultureInfo;

                        //Make Connection to Old DB and check
                        m_objOldIDAM = m_objIToolsInfrastructure.GetIDAM();

                        //Make Connection to New DB and check
                        m_objNewIDAM = m_objIToolsInfrastructure.GetIDAM();

                        // Stays null unless the old database is read; if it is still empty later,
                        // it falls back to en-US before being written to the new database.
                        strCultureInfo = null;

                        if (m_objOldIDAM != null)
                        {
                            // The old data is read from the backup copy through
                            // strBackupDBConnectString. The original path is then recreated from the
                            // template and reopened through strMigratedDBConnectString.
                            strBackupDBConnectString = ConstructConnectString(strBackupFile, enmProjectStorageType);
                            // Building the connect strings also sets m_strTemplateDBPath for
                            // CreateDB below. Either string is null when the path is empty or the
                            // credentials checks in ConstructConnectString fail.
                            strMigratedDBConnectString = ConstructConnectString(strFilePath, enmProjectStorageType);

                            //Open
                            bReturn = m_objOldIDAM.OpenDBConnection(strBackupDBConnectString);
                            if (bReturn == true)
                            {
                                try
                                {
                                    // Version info is only logged here; the check below skips
                                    // logging when the info or either of its fields is null.
                                    m_objPreBRISARIAVersion = m_objOldIDAM.GetBRISARIAVersionInfo();
                                    if (m_objPreBRISARIAVersion != null && m_objPreBRISARIAVersion.BRISARIAReleaseVersion != null && m_objPreBRISARIAVersion.ToolProjectBuildNumber != null)
                                    {
                                        m_objMigrationLog.WriteLog(enmLogType.DEBUG, string.Format("Open Project File BRISARIA Version: BRISARIARelease Version: {0}, ToolProjectBuildNumber: {1}", m_objPreBRISARIAVersion.BRISARIAReleaseVersion, m_objPreBRISARIAVersion.ToolProjectBuildNumber));
                                    }
                                    // One pass per entity type code: fetch the custom and
                                    // framework property lists, join their names into a bracketed
                                    // column list, and select the entity table's rows restricted
                                    // to those columns.
                                    m_objPrevEntityDetails = m_objOldIDAM.GetEntityMetaData();
                                    m_objPrevEntityCustomProperties = new Dictionary<int, IList<PropertiesMetaData>>();
                                    m_objPrevEntityFWProperties = new Dictionary<int, IList<PropertiesMetaData>>();
                                    m_objPrevEntityTables = new Dictionary<int, DataTable>();
                                    m_objPrevChildEntityDetailsTable = new Dictionary<int, DataTable>();

                                    for (int i = 0; i < m_objPrevEntityDetails.Count; i++)
                                    {
                                        string entityName = m_objOldIDAM.GetEntityNameFromMetaData(m_objPrevEntityDetails[i].EntityTypeCode);
                                        string strFilter = string.Empty;

                                        IList<PropertiesMetaData> customProperties = m_objOldIDAM.GetPropertiesMetaData(enmPropertyType.CUSTOM, m_objPrevEntityDetails[i].EntityTypeCode);
                                        IList<PropertiesMetaData> frameworkProperties = m_objOldIDAM.GetPropertiesMetaData(enmPropertyType.FRAMEWORK, m_objPrevEntityDetails[i].EntityTypeCode);

                                        // Dictionary.Add throws on a duplicate type code, which
                                        // would end the run through the outer catch.
                                        m_objPrevEntityCustomProperties.Add(m_objPrevEntityDetails[i].EntityTypeCode, customProperties);
                                        m_objPrevEntityFWProperties.Add(m_objPrevEntityDetails[i].EntityTypeCode, frameworkProperties);
                                        strFilter = ConstructPropertiesString(frameworkProperties, customProperties);

                                        DataTable dataTable = m_objOldIDAM.SelectEntityTable(entityName, strFilter);
                                        m_objPrevEntityTables.Add(m_objPrevEntityDetails[i].EntityTypeCode, dataTable);

                                        DataTable objChildTable = m_objOldIDAM.SelectChildEntityDetailsTable(m_objPrevEntityDetails[i].EntityTypeCode);
                                        m_objPrevChildEntityDetailsTable.Add(m_objPrevEntityDetails[i].EntityTypeCode, objChildTable);
                                    }

                                    strCultureInfo = m_objOldIDAM.GetCultureInfo();

                                    m_objMigrationLog.WriteLog(enmLogType.INFORMATION, "Old DB's DataCollection is done");
                                }
                                finally
                                {
                                    //Close
                                    m_objOldIDAM.CloseDBConnection();
                                }

                                // Recreates the file at the original path from the template. From
                                // here on the old data exists only in memory and in the backup
                                // copy.
                                bReturn = m_objNewIDAM.CreateDB(m_strTemplateDBPath, strFilePath, string.Empty);

                                //Copy Schema
                                if (bReturn == true)
                                {
                                    // For MDF, a log file named after the project with a _log.ldf
                                    // suffix is deleted from the same folder; for Project.mdf that
                                    // file is Project_log.ldf.
                                    if(enmProjectStorageType == enmProjectStorageType.PROJECT_TYPE_MDF)
                                    {
                                       //To delete LOG file created while one database is copped from Toolmaster
                                        String strLdfFullPath = Path.GetFileNameWithoutExtension(strFilePath) + "_log.ldf";// project.ldf
                                        strLdfFullPath = Path.Combine(Path.GetDirectoryName(strFilePath), strLdfFullPath);

                                        if (File.Exists(strLdfFullPath))
                                        {
                                            File.Delete(strLdfFullPath);
                                        }
                                    }
                                    

                                    // The new file stays open for data porting and the culture
                                    // update; the finally block closes it only when an open or
                                    // create call has failed.
                                    bReturn = m_objNewIDAM.OpenDBConnection(strMigratedDBConnectString);
                                    if (bReturn == true)
                                    {
                                        m_objCurrentBRISARIAVersion = m_objNewIDAM.GetBRISARIAVersionInfo();
                                        if (m_objCurrentBRISARIAVersion != null && m_objCurrentBRISARIAVersion.BRISARIAReleaseVersion != null && m_objCurrentBRISARIAVersion.ToolProjectBuildNumber != null)
                                        {
                                            m_objMigrationLog.WriteLog(enmLogType.DEBUG, string.Format("Current Project File BRISARIA Version: BRISARIARelease Version: {0}, ToolProjectBuildNumber: {1}", m_objCurrentBRISARIAVersion.BRISARIAReleaseVersion, m_objCurrentBRISARIAVersion.ToolProjectBuildNumber));
                                        }
                                        // The same collection pass as for the old database,
                                        // applied to the new schema, giving MigrateEntityTable its
                                        // target column lists and the tables to append rows to.
                                        m_objNewEntityDetails = m_objNewIDAM.GetEntityMetaData();
                                        m_objNewEntityCustomProperties = new Dictionary<int, IList<PropertiesMetaData>>();
                                        m_objNewEntityFWProperties = new Dictionary<int, IList<PropertiesMetaData>>();
                                        m_objNewEntityTables = new Dictionary<int, DataTable>();
                                        m_objNewChildEntityDetailsTable = new Dictionary<int, DataTable>();

                                        for (int i = 0; i < m_objNewEntityDetails.Count; i++)
                                        {
                                            string strEntityName = m_objNewIDAM.GetEntityNameFromMetaData(m_objNewEntityDetails[i].EntityTypeCode);
                                            string strFilter = string.Empty;

                                            IList<PropertiesMetaData> customProperties = m_objNewIDAM.GetPropertiesMetaData(enmPropertyType.CUSTOM, m_objNewEntityDetails[i].EntityTypeCode);
                                            IList<PropertiesMetaData> frameworkProperties = m_objNewIDAM.GetPropertiesMetaData(enmPropertyType.FRAMEWORK, m_objNewEntityDetails[i].EntityTypeCode);

                                            m_objNewEntityCustomProperties.Add(m_objNewEntityDetails[i].EntityTypeCode, customProperties);
                                            m_objNewEntityFWProperties.Add(m_objNewEntityDetails[i].EntityTypeCode, frameworkProperties);
                                            strFilter = ConstructPropertiesString(frameworkProperties, customProperties);

                                            DataTable dataTable = m_objNewIDAM.SelectEntityTable(strEntityName, strFilter);
                                            m_objNewEntityTables.Add(m_objNewEntityDetails[i].EntityTypeCode, dataTable);

                                            DataTable objChildTable = m_objOldIDAM.SelectChildEntityDetailsTable(m_objNewEntityDetails[i].EntityTypeCode);
                                            m_objNewChildEntityDetailsTable.Add(m_objNewEntityDetails[i].EntityTypeCode, objChildTable);
                                        }

                                        m_objMigrationLog.WriteLog(enmLogType.INFORMATION, "New DB's DataCollection is done");

                                    }
                                    else
                                    {
                                        //Error while Opening New DB
                                        m_objMigrationLog.WriteLog(enmLogType.ERROR, "New DB Open failed Migrated File: " + strFilePath + ", Backup File: " + strBackupFile);

                                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATION_ERROR"), enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                                        return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_ERROR };
                                    }
                                }
                                else
                                {
                                    //Error while creating New DB
                                    m_objMigrationLog.WriteLog(enmLogType.ERROR, "Cannot Copy Tool Master DB to create NEW Schema");

                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATION_ERROR"), enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                                    return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_ERROR };
                                }

                                //*********Reading Old and New DB Schema Completed*********

                                //*********Data Porting Started*********

                                foreach (KeyValuePair<int, DataTable> keyValuePair in m_objPrevEntityTables)
                                {
                                    // Only entity type codes present in both schemas are ported.
                                    // Entities found only in the old database are logged and
                                    // dropped, and entities found only in the new schema keep the
                                    // template's contents.
                                    if (m_objNewEntityTables.ContainsKey(keyValuePair.Key))
                                    {
                                        DataTable prevEntityedDataTable = m_objPrevEntityTables[keyValuePair.Key];
                                        DataTable newEntityDataTable = m_objNewEntityTables[keyValuePair.Key];

                                        // Because results are combined with &=, a failed entity
                                        // does not stop the remaining entities from being
                                        // migrated.
                                        migrationStatus &= MigrateEntityTable(keyValuePair.Key, prevEntityedDataTable, newEntityDataTable);
                                    }
                                    else
                                    {
                                        m_objMigrationLog.WriteLog(enmLogType.WARNING, string.Format("Old Entity Table: {0} NOT Found in New DB", m_objPrevEntityTables[keyValuePair.Key].TableName));
                                    }
                                }
                                //*********Data Migration Completed*********

                                if (string.IsNullOrEmpty(strCultureInfo))
                                {
                                    // Default culture used when the old database had none stored.
                                    strCultureInfo = "en-US";
                                }

                                migrationStatus &= m_objNewIDAM.UpdateCultureInfo(strCultureInfo);
                            }
                            else
                            {
                                //Error while Opening OLD DB
                                m_objMigrationLog.WriteLog(enmLogType.ERROR, "Open OLD DB failed");

                                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATION_ERROR"), enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                                return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_ERROR };
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objMigrationLog.WriteLog(enmLogType.ERROR, "Exception Occured:" + ex.ToString());

                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, ex, enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                        return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_ERROR };
                    }
                    finally
                    {
                        // Runs on every exit from the try, including the early returns. The new
                        // connection is closed only when the latest open or create call failed, so
                        // a successful run leaves it open.
                        if (!bReturn)
                        {
                            m_objNewIDAM.CloseDBConnection();
                        }
                    }
                    break;
                default:
                    m_objMigrationLog.WriteLog(enmLogType.ERROR, "Migration is NOT Supported");

                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATION_ERROR"), enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                    return new MigrationResult { Result = false, Message = m_objRM.GetString("MIGRATION_ERROR"), Status = MigrationStatus.MIGRATION_NOT_SUPPPORTED };
            }

            string migrationStatusMessage = null;
            MigrationStatus migrationResultStatus = MigrationStatus.NOT_STARTED;

            // Both branches return Result true; only the message and status differ, and a fully
            // clean run keeps NOT_STARTED as its status.
            if (migrationStatus)
            {
                m_objMigrationLog.WriteLog(enmLogType.INFORMATION, "Migration Process Completed. Migrated File: " + strFilePath + ", Backup File: " + strBackupFile);

                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATE_COMPLETE") + " " + m_objRM.GetString("MIGRATE_FILE") + ":" + strFilePath + ", " + m_objRM.GetString("BACKUP_FILE") + ":" + strBackupFile, enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                migrationStatusMessage = m_objRM.GetString("MIGRATE_COMPLETE");
            }
            else
            {
                m_objMigrationLog.WriteLog(enmLogType.WARNING, "Migration Process Completed with Errors. Migrated File: " + strFilePath + ", Backup File: " + strBackupFile);

                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("MIGRATE_COMPLETE_ERROR") + " " + m_objRM.GetString("MIGRATE_FILE") + ":" + strFilePath + ", " + m_objRM.GetString("BACKUP_FILE") + ":" + strBackupFile, enmExceptionType.Warning, m_objRM.GetString("CHECK_MIGRATION_LOG") + " @ " + m_objMigrationLog.LogFilePath);

                migrationStatusMessage = m_objRM.GetString("MIGRATE_COMPLETE_ERROR");
                migrationResultStatus = MigrationStatus.MIGRATION_COMPLETE_WITH_ERRORS;
            }

            //Finally close the connection to write all log messages to the file
            m_objMigrationLog = null;

            return new MigrationResult { Result = true, Message = migrationStatusMessage, Status = migrationResultStatus };
        }

        /// <summary>
        /// This function is called while migrating Old DB to New DB
        /// This function actually copies the DataTable from Old to New
        /// </summary>
        /// <param name="iEntityTypeCode">Entity Type Code</param>
        /// <param name="objPrevEntityData">Old DB DataTable</param>
        /// <param name="objNewEntityData">New DB DataTable</param>
        /// <returns>Boolean</returns>
        private bool MigrateEntityTable(int iEntityTypeCode, DataTable objPrevEntityData, DataTable objNewEntityData)
        {
            m_objMigrationLog.WriteLog(enmLogType.INFORMATION, string.Format("Entity Migration Starts for EntityTypeCode: {0}, Old EntityTable: {1}, New EntityTable: {2}", iEntityTypeCode, objPrevEntityData.TableName, objNewEntityData.TableName));
            
            // Starts true and turns false if any column copy or the final update fails; a property
            // missing from the new schema only logs a warning.
            bool migrationStatus = true;

            // These lookups throw KeyNotFoundException for an unknown code; DoMigrate passes only
            // codes found in both the old and new table dictionaries, which are filled in the same
            // loops as these.
            IList<PropertiesMetaData> prevEntityFwProperties = m_objPrevEntityFWProperties[iEntityTypeCode];
            IList<PropertiesMetaData> prevEntityCusProperties = m_objPrevEntityCustomProperties[iEntityTypeCode];

            string newEntityName = m_objNewIDAM.GetEntityNameFromMetaData(iEntityTypeCode);

            IList<PropertiesMetaData> newEntityFwProperties = m_objNewEntityFWProperties[iEntityTypeCode];
            IList<PropertiesMetaData> newEntityCusProperties = m_objNewEntityCustomProperties[iEntityTypeCode];

            // The update filter is built from the new schema's columns, in the same way
            // objNewEntityData was selected in DoMigrate.
            string strFilter = ConstructPropertiesString(newEntityFwProperties, newEntityCusProperties);

            // Each old row becomes one new row. Columns of the new row that no old property maps
            // to keep the DataTable's default values.
            for (int dataTableRow = 0; dataTableRow < objPrevEntityData.Rows.Count; dataTableRow++)
            {
                DataRow newDataRow = objNewEntityData.NewRow();
                m_objMigrationLog.WriteLog(enmLogType.DEBUG, "Row :" + dataTableRow);

                for (int prevFwcol = 0; prevFwcol < prevEntityFwProperties.Count; prevFwcol++)
                {
                    PropertiesMetaData newPropertyMetaData = null;

                    // Properties are matched by PropertyCode rather than by name, so a column
                    // renamed in the new schema still receives its old value.
                    newPropertyMetaData = m_objNewIDAM.GetPropertyMetaData(enmPropertyType.FRAMEWORK, iEntityTypeCode, prevEntityFwProperties[prevFwcol].PropertyCode);

                    string strOldProperty = string.Format("Property({0}, {1}, {2})", prevEntityFwProperties[prevFwcol].PropertyCode, prevEntityFwProperties[prevFwcol].PropertyName, prevEntityFwProperties[prevFwcol].DataType);

                    if (newPropertyMetaData != null)
                    {
                        string strNewProperty = string.Format("Property({0}, {1}, {2})", newPropertyMetaData.PropertyCode, newPropertyMetaData.PropertyName, newPropertyMetaData.DataType);

                        try
                        {
                            // When an EntityImage string is recognised by
                            // ParseEntityImageStringValue, it is converted to a byte array after
                            // the plain copy, replacing the original column value in the field.
                            newDataRow[newPropertyMetaData.PropertyName] = objPrevEntityData.Rows[dataTableRow][prevEntityFwProperties[prevFwcol].PropertyName];
                            if (prevEntityFwProperties[prevFwcol].PropertyName == "EntityImage")
                            {
                                object entityImage = objPrevEntityData.Rows[dataTableRow][prevEntityFwProperties[prevFwcol].PropertyName];
                                string entityData = entityImage as string;
                                if (entityData != null)
                                {
                                    bool isEncrypted = Helper.DataPorter.ParseEntityImageStringValue(entityData);
                                    if (isEncrypted == true)
                                    {
                                        newDataRow[newPropertyMetaData.PropertyName] = (object)Helper.DataPorter.ConvertStringDataToByteArray(entityData);
                                    }
                                }
                            }

                            //for EntityName
                            if (newPropertyMetaData.PropertyCode == 1501)
                            {
                                newDataRow[newPropertyMetaData.PropertyName] = newEntityName;
                            }

                            // Replaces the copied value with a list built from the new schema's
                            // child tables: child rows A and B give "A:1,B:1", and no child rows
                            // give an empty string.
                            if (newPropertyMetaData.PropertyCode == 1007)
                            {
                                string strPropertyValue = string.Empty;
                                DataTable objChildEntityTable = m_objNewChildEntityDetailsTable[iEntityTypeCode];
                                for (int i = 0; i < objChildEntityTable.Rows.Count; i++)
                                {
                                    strPropertyValue += objChildEntityTable.Rows[i]["Child_Table_Name"].ToString() + ":1";
                                    if (i < objChildEntityTable.Rows.Count - 1)
                                    {
                                        strPropertyValue += ",";
                                    }
                                }
                                newDataRow[newPropertyMetaData.PropertyName] = strPropertyValue;
                            }

                            m_objMigrationLog.WriteLog(enmLogType.DEBUG, "Migration Success: " + strOldProperty + " --> " + strNewProperty);
                        }
                        catch (Exception ex)
                        {
                            // A failed assignment, such as an unknown column or a value that does
                            // not fit the column, marks the entity as failed; the row is still
                            // added with the columns that did succeed.
                            m_objMigrationLog.WriteLog(enmLogType.ERROR, "Migration Fail: " + strOldProperty + " --> " + strNewProperty + " " + ex.ToString());
                            migrationStatus = false;
                        }
                    }
                    else
                    {
                        m_objMigrationLog.WriteLog(enmLogType.WARNING, "Property Found in Previous Version is missing in Current Version of Tool. " + strOldProperty);
                    }
                }

                // Custom properties are copied the same way, matched by code but without the
                // special cases; a failure here logs no exception detail.
                for (int prevCuscol = 0; prevCuscol < prevEntityCusProperties.Count; prevCuscol++)
                {
                    PropertiesMetaData newPropertyMetaData = null;

                    newPropertyMetaData = m_objNewIDAM.GetPropertyMetaData(enmPropertyType.CUSTOM, iEntityTypeCode, prevEntityCusProperties[prevCuscol].PropertyCode);

                    string strOldProperty = string.Format("Property({0}, {1}, {2})", prevEntityCusProperties[prevCuscol].PropertyCode, prevEntityCusProperties[prevCuscol].PropertyName, prevEntityCusProperties[prevCuscol].DataType);

                    if (newPropertyMetaData != null)
                    {
                        string strNewProperty = string.Format("Property({0}, {1}, {2})", newPropertyMetaData.PropertyCode, newPropertyMetaData.PropertyName, newPropertyMetaData.DataType);

                        try
                        {
                            newDataRow[newPropertyMetaData.PropertyName] = objPrevEntityData.Rows[dataTableRow][prevEntityCusProperties[prevCuscol].PropertyName];
                            m_objMigrationLog.WriteLog(enmLogType.DEBUG, "Migration Success: " + strOldProperty + " --> " + strNewProperty);
                        }
                        catch (Exception)
                        {
                            m_objMigrationLog.WriteLog(enmLogType.ERROR, "Migration Fail: " + strOldProperty + " --> " + strNewProperty);
                            migrationStatus = false;
                        }
                    }
                    else
                    {
                        m_objMigrationLog.WriteLog(enmLogType.WARNING, "Property Found in Previous Version is missing in Current Version of Tool. " + strOldProperty);
                    }
                }

                // Added even when some of its columns failed to copy.
                objNewEntityData.Rows.Add(newDataRow);
            }

            // Passes the whole table and the new column list to UpdateEntityTable and folds its
            // result into the entity's status.
            migrationStatus &= m_objNewIDAM.UpdateEntityTable(newEntityName, strFilter, objNewEntityData);

            m_objMigrationLog.WriteLog(enmLogType.INFORMATION, string.Format("Entity Migration Ends for EntityTypeCode: {0}, Old EntityTable: {1}, New EntityTable: {2}", iEntityTypeCode, objPrevEntityData.TableName, objNewEntityData.TableName));

            return migrationStatus;
        }
        #endregion

        #region IMigrationMgr Members
        /// <summary>
        /// This function is called to log the message into the log file
        /// </summary>
        /// <param name="eLogType">Log Type</param>
        /// <param name="strMessage">Message to log</param>
        public void WriteMigrationLog(enmLogType eLogType, string strMessage)
        {
            // Writes only while a DoMigrate run has an active log; outside a run the message is
            // dropped.
            if (m_objMigrationLog != null)
            {
                m_objMigrationLog.WriteLog(eLogType, strMessage);
            }
        }

        #endregion

        #region IMgr Members

        /// <summary>
        /// Initial function that is required by IMgr Interface
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
           // Nothing to set up, so this always reports success.
           return true;
        }

        /// <summary>
        /// Clean up function which is required by IMgr Interface
        /// </summary>
        /// <returns></returns>
        public bool Uninitialize()
        {
            return true;
        }
        /// <summary>
		/// To test the class
		/// </summary>
        public void ExecuteTest()
        {
        }
        #endregion

        #region ILocalizable interface
        /// <summary>
        /// To localize all the messages
        /// </summary>
        /// <param name="objCultureInfo">culture info</param>
        /// <param name="objRM">ResourceManagement</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // If either argument is null nothing changes and m_objRM stays unset, yet
            // CheckAndMigrate needs it for its first resource lookup.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                //set the culture 
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        #endregion

        #region IHandler Members
        /// <summary>
        /// Event handler
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="args">EventsArgs</param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
 
        }
        #endregion
    }
}
