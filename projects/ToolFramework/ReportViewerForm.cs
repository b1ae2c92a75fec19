/*
 * A resizable report window. A private constructor stores the connection, exception manager and
 * resources, sets the title and fills the client area with a list. One public constructor lists
 * the names of report types. The other shows a loaded report document's file name above a
 * read-only text box holding its text.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ToolFramework
{
    /// <summary>
    /// Shows reports: the report types the plug-in names, or one report document, with the
    /// connection they read from. (The report engine is a stand-in; the form lists the reports
    /// and shows a loaded report document's text.)
    /// </summary>
    public class ReportViewerForm : Form
    {
        private readonly ListBox m_objReports = new ListBox();
        private readonly ConnectionInfo m_objConnectionInfo;
        private readonly IExceptionMgr m_objIExceptionMgr;
        private readonly ResourceManager m_objRM;

        public ReportViewerForm(Type[] arrReportTypes, ConnectionInfo objConnectionInfo, IExceptionMgr objIExceptionMgr, ResourceManager objRM)
            : this(objConnectionInfo, objIExceptionMgr, objRM)
        {
            // A null array leaves the list empty, and each type is listed by its short name
            // without namespace.
            if (arrReportTypes != null)
            {
                foreach (Type objReportType in arrReportTypes)
                {
                    m_objReports.Items.Add(objReportType.Name);
                }
            }
        }

        public ReportViewerForm(ReportDocument CustomReportDocument, ConnectionInfo objConnectionInfo, IExceptionMgr objIExceptionMgr, ResourceManager objRM)
            : this(objConnectionInfo, objIExceptionMgr, objRM)
        {
            // A null or unloaded document leaves only the empty list filling the form.
            if (CustomReportDocument != null && CustomReportDocument.IsLoaded)
            {
                m_objReports.Items.Add(System.IO.Path.GetFileNameWithoutExtension(CustomReportDocument.FileName));
                TextBox objText = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = CustomReportDocument.Text };
                Controls.Add(objText);
                // WinForms docks controls from the back of the z-order forward. With the text box
                // in front, the list takes the top 40 pixels first and the text box fills the
                // rest.
                objText.BringToFront();
                m_objReports.Dock = DockStyle.Top;
                m_objReports.Height = 40;
            }
        }

        private ReportViewerForm(ConnectionInfo objConnectionInfo, IExceptionMgr objIExceptionMgr, ResourceManager objRM)
        {
            m_objConnectionInfo = objConnectionInfo;
            m_objIExceptionMgr = objIExceptionMgr;
            m_objRM = objRM;
            // Without resources, the title falls back to a fixed English text.
            Text = objRM != null ? objRM.GetString("REPORTS") : "Reports";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 300);
            m_objReports.Dock = DockStyle.Fill;
            Controls.Add(m_objReports);
        }
    }
}
