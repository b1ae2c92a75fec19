/*
 * Lists the report templates (*.rpt) in the Reports folder under the program's base directory,
 * loads one into a Crystal Reports ReportDocument and passes it to the main frame's report viewer.
 * Connect must come before Initialize, which returns false without the infrastructure and
 * otherwise subscribes EventHandler to the "Reports" event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;

namespace ToolFramework
{
    /// <summary>
    /// The tool's report templates: the report files (*.rpt) in the Reports folder beside the
    /// program. The Reports menu is enabled when there are any; a report is its template loaded
    /// into a report document, shown in the main frame's report viewer (the Reports menu shows
    /// each).
    /// </summary>
    public class ReportMgr : IReportMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;

        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        private static string ReportFolder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports"); } }

        public string[] GetReportNames()
        {
            // A missing folder yields an empty array, so HasReportTemplates is false instead of
            // throwing; names drop the extension, e.g. Reports\Sales.rpt gives "Sales".
            return Directory.Exists(ReportFolder) ? Directory.GetFiles(ReportFolder, "*.rpt").Select(Path.GetFileNameWithoutExtension).ToArray() : new string[0];
        }

        public object GetReportDocument(string ReportName)
        {
            // Only a name in the current listing is loaded; the match is exact and case-sensitive,
            // so "sales" against Sales.rpt gives null.
            return GetReportNames().Contains(ReportName) ? LoadReport(Path.Combine(ReportFolder, ReportName + ".rpt")) : null;
        }

        private static ReportDocument LoadReport(string strPath)
        {
            ReportDocument objDocument = new ReportDocument();
            objDocument.Load(strPath);
            return objDocument;
        }

        public bool HasReportTemplates { get { return GetReportNames().Length > 0; } }

        public void ShowReport(string ReportName)
        {
            ReportDocument objDocument = GetReportDocument(ReportName) as ReportDocument;
            // An unknown name gives a null document, so nothing is shown.
            if (objDocument != null) m_objIToolInfrastructure.GetIMainFrame().ShowReportDocumentInForm(objDocument, null);
        }

        public void ShowCustomReport(string ReportPath)
        {
            // Unlike ShowReport, any existing path is accepted, not only files in the Reports
            // folder.
            if (File.Exists(ReportPath)) m_objIToolInfrastructure.GetIMainFrame().ShowReportDocumentInForm(LoadReport(ReportPath), null);
        }

        public void ShowAllReports()
        {
            // Each name rescans the folder inside GetReportDocument before its report is loaded
            // and shown.
            foreach (string strName in GetReportNames()) ShowReport(strName);
        }

        public bool Initialize()
        {
            if (m_objIToolInfrastructure == null) return false;
            m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent("Reports", new TFEvent(EventHandler));
            return true;
        }

        public bool Uninitialize() { return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // The stored culture and resources change only when both arguments are given.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>The Reports menu's event: each report is shown.</summary>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            // Other event names are ignored.
            if (args.EventName == "Reports") ShowAllReports();
        }
    }
}
