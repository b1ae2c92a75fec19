// Stand-in for Microsoft.Office.Interop.Excel: Application, Workbooks, Workbook and Sheets, with
// the workbook kept in memory until SaveAs writes it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks { get; private set; }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> m_lstWorkbooks = new List<Workbook>();

        /// <summary>
        /// A new workbook with one empty sheet, "Sheet1".
        /// </summary>
        public Workbook Add(object Template)
        {
            Workbook workbook = new Workbook();
            m_lstWorkbooks.Add(workbook);
            return workbook;
        }

        public int Count
        {
            get { return m_lstWorkbooks.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstWorkbooks.GetEnumerator();
        }
    }

    public interface _Workbook
    {
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
    }

    public class Workbook : _Workbook
    {
        public Workbook()
        {
            Worksheets = new Sheets();
            Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        public Sheets Worksheets { get; private set; }

        public Sheets Sheets
        {
            get { return Worksheets; }
        }

        /// <summary>
        /// Writes the workbook to Filename as an XML spreadsheet (one Worksheet element a sheet, with
        /// the cells' values and formats), whatever the format given.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            WorkbookWriter.WriteXmlSpreadsheet(this, Convert.ToString(Filename));
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> m_lstSheets = new List<Worksheet>();

        /// <summary>
        /// 1-based, as in Excel.
        /// </summary>
        public object this[object Index]
        {
            get { return m_lstSheets[Convert.ToInt32(Index) - 1]; }
        }

        public int Count
        {
            get { return m_lstSheets.Count; }
        }

        /// <summary>
        /// Adds a sheet named "SheetN" after the sheet given as After, or at the end.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet worksheet = new Worksheet("Sheet" + (m_lstSheets.Count + 1).ToString());
            int nIndex = m_lstSheets.Count;
            if (After is Worksheet && m_lstSheets.Contains((Worksheet)After))
            {
                nIndex = m_lstSheets.IndexOf((Worksheet)After) + 1;
            }
            else if (Before is Worksheet && m_lstSheets.Contains((Worksheet)Before))
            {
                nIndex = m_lstSheets.IndexOf((Worksheet)Before);
            }
            m_lstSheets.Insert(nIndex, worksheet);
            return worksheet;
        }

        public IEnumerator GetEnumerator()
        {
            return m_lstSheets.GetEnumerator();
        }
    }
}
