/*
 * Writes a list of event entities to a new Excel workbook through Office interop and saves it to a
 * file path. exportToExcel drives the work: CreateAndOpenWorkBook adds a workbook and keeps its
 * sheet collection in fields, getWorkSheet takes the first sheet, rows are written and formatted,
 * and SaveAndClose saves and then calls ReleaseObjects. The three fields are shared state that
 * must be filled in this order, since the sheet lookup reads excelSheets and saving reads
 * workbook. ReleaseObjects clears every field, including the application set by the constructor,
 * so an instance serves one export. Results are 0 on success, -1 when creating or writing fails,
 * and -10 when saving fails.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

using ToolFramework;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Honeywell.WirelessTool.Tags;

namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    public class Export
    {
        #region Excel Macro
        /// <summary>
        /// Header texts for columns A to E; the trailing spaces belong to the cell text, so they
        /// widen the columns that AutoFit sizes later.
        /// </summary>
        const string strSerialNumber = "Serial Number    ";
        const string strEventName = "Event Name        ";
        const string strDeviceSerial = "Device Serial Number      ";
        const string strTimeStamp = "Event Time        ";
        const string strDeviceDetails = "Details            ";

        /// <summary>
        /// Key looked up in each event's Fields; its value goes in column D and the key is skipped
        /// when the details text for column E is built.
        /// </summary>
        const string DEVICE_SERIAL_NUMBER = "Device Serial Number";
        #endregion

        #region Private Variables
        private Excel.ApplicationClass excel = null;
        private Excel.Workbook workbook = null;
        private Excel.Sheets excelSheets = null;
        #endregion
		
	    #region Constructor
        public Export()
        {
            // Starts the Excel application that every later step works through.
            excel = new Excel.ApplicationClass();
        }
        #endregion Constructor		

        #region Private Methods
        /// <summary>
        /// Method to Create and open an excel workbook
        /// </summary>
        private int CreateAndOpenWorkBook(string strExcelPath)
        {
		     try
            {
                // Type.Missing lets Excel use its default template for the new workbook.
                object objType = Type.Missing;

                workbook = excel.Workbooks.Add(objType);
                excelSheets = workbook.Worksheets;
            }

            catch (Exception eException)
            {
                // On failure the fields are cleared and -1 is returned.
                if (excelSheets != null)
                    excelSheets = null;
                if (workbook != null)
                    workbook = null;
                if (excel != null)
                    excel = null;
                return -1;
            }
            return 0;
        }

        private int SaveAndClose(string strExcelPath)
        {
            try
            {
				
                // Only the path is given; xlNoChange keeps the access mode and every other
                // argument takes Excel's default.
                workbook.SaveAs(strExcelPath,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing);
            }
            catch (Exception eException)
            {
                return -10;
            }
            finally
            {
                // Runs whether or not SaveAs threw, so -10 is returned only after cleanup.
                ReleaseObjects();
            }

            return 0;
        }

        private void ReleaseObjects()
        {            
            if (excelSheets != null)
                excelSheets = null;
            if (workbook != null)
                workbook = null;
            if (excel != null)
                excel = null;            

            // Matches processes by the name "Excel" and ends the first one in the returned array.
            Process []objProc = Process.GetProcessesByName("Excel");
            objProc[0].Kill();
        }

        private int getWorkSheet(ref Worksheet worksheet)
        {
            try
            {
                // Excel collections are one-based, so index 1 is the first sheet.
                int index = 1;                
                worksheet = (Worksheet)excelSheets[index];
                
            }
            catch (Exception eException)
            {
                return -1;
            }
            return 0;
        }
        #endregion

        #region Public Methods
        public int exportToExcel(string strFileName, List<EventEntities> m_lstEventEntities)
        {
            try
            {
                CreateAndOpenWorkBook(strFileName);

                Worksheet worksheet = null;
                getWorkSheet(ref worksheet);

                // Row 1 holds the headers; data rows start at row 2, and cnt numbers them from 1.
                int iRow = 1;

                int cnt = 1;

                worksheet.Cells[iRow, 1] = strSerialNumber;
                worksheet.Cells[iRow, 2] = strEventName;
                worksheet.Cells[iRow, 3] = strTimeStamp;
                worksheet.Cells[iRow, 4] = strDeviceSerial;
                worksheet.Cells[iRow, 5] = strDeviceDetails;

                iRow = 2;
                worksheet.get_Range("A1", "E1").Interior.ColorIndex = 40;

                // bold the font in Header
                worksheet.get_Range("A1", "E1").Font.Bold = true;
                // change font size of header
                worksheet.get_Range("A1", "E1").Font.Size = 12;

                // change date format
                worksheet.get_Range("C2", "C2").EntireColumn.NumberFormat = "MM/DD/YYYY HH:MM AM/PM";
             

                foreach (EventEntities Event in m_lstEventEntities)
                {

                    worksheet.Cells[iRow, 1] = cnt.ToString();
                    worksheet.Cells[iRow, 2] = Event.EventName;
                    worksheet.Cells[iRow, 3] = Event.TimeStamp.ToString();
                    // An event without a device serial number gets an empty column D.
                    worksheet.Cells[iRow, 4] = (Event.Fields.ContainsKey(DEVICE_SERIAL_NUMBER)) ? Event.Fields[DEVICE_SERIAL_NUMBER] : "";

                    StringBuilder sbDeviceDetails = new StringBuilder();

                    foreach (string strKey in Event.Fields.Keys)
                    {
                        if (strKey == DEVICE_SERIAL_NUMBER)
                        {
                            continue;
                        }

                        // Each other field becomes a "key: value" line; fields {Device Serial
                        // Number, Slot = 5} give the text "Slot: 5" plus a newline in column E.
                        sbDeviceDetails.Append(strKey + ": " + Event.Fields[strKey] + "\n");
                    }

                    worksheet.Cells[iRow, 5] = sbDeviceDetails.ToString();

                    iRow++;
                    cnt++;
                }

                // The condition holds for odd i from 3 up to the event count; with four events,
                // data fills rows 2 to 5 and only row 3 is shaded.
                for (int i = 1; i <= m_lstEventEntities.Count; i++)
                {
                    if (i > 2 && (i - 1) % 2 == 0)
                    {

                        worksheet.get_Range("A" + i.ToString(), "E" + i.ToString()).Interior.Color = 13882323;
                    }
                }

                // One header row plus one row per event; four events give 5.
                int iLastRow = m_lstEventEntities.Count + 1;

                // change alignment of fields
                worksheet.get_Range("A1", "A" + iRow.ToString()).HorizontalAlignment =
                    Constants.xlLeft;
                worksheet.get_Range("A1", "A" + iRow.ToString()).VerticalAlignment =
                    Constants.xlTop;

                worksheet.get_Range("B1", "B" + iRow.ToString()).HorizontalAlignment =
                    Constants.xlLeft;
                worksheet.get_Range("B1", "B" + iRow.ToString()).VerticalAlignment =
                    Constants.xlTop;

                worksheet.get_Range("C1", "C" + iRow.ToString()).HorizontalAlignment =
                    Constants.xlLeft;
                worksheet.get_Range("C1", "C" + iRow.ToString()).VerticalAlignment =
                    Constants.xlTop;

                worksheet.get_Range("D1", "D" + iRow.ToString()).HorizontalAlignment =
                    Constants.xlLeft;
                worksheet.get_Range("D1", "D" + iRow.ToString()).VerticalAlignment =
                    Constants.xlTop;

                worksheet.get_Range("E1", "E" + iRow.ToString()).HorizontalAlignment =
                    Constants.xlLeft;
                worksheet.get_Range("E1", "E" + iRow.ToString()).VerticalAlignment =
                    Constants.xlTop;

                // create borders
                worksheet.get_Range("A1", "E" + iLastRow).BorderAround(
                                                LineStyle: XlLineStyle.xlContinuous,
                                                Weight: XlBorderWeight.xlMedium,
                                                ColorIndex: XlColorIndex.xlColorIndexAutomatic,
                                                Color: 1);

                // BorderAround frames the block; these two lines then draw every cell edge inside
                // it.
                worksheet.get_Range("A1", "E" + iLastRow).Borders.LineStyle = XlLineStyle.xlContinuous;
                worksheet.get_Range("A1", "E" + iLastRow).Borders.Weight = XlBorderWeight.xlMedium;

                worksheet.Columns.AutoFit();

                worksheet.Rows.AutoFit();

                worksheet.Name = "History Events";

                // Passes on SaveAndClose's result, 0 or -10.
                return SaveAndClose(strFileName);
            }
            catch (Exception ex)
            {
                // A failure while writing returns -1 before SaveAndClose runs, so ReleaseObjects
                // is not called on this path.
                return -1;
            }
        }
           

        #endregion

    }
}
