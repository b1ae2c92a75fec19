// Stand-in for Microsoft.Office.Interop.Excel: writes an in-memory workbook to a file, as an XML
// spreadsheet (the Excel 2003 XML format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    internal static class WorkbookWriter
    {
        private const string NS = "urn:schemas-microsoft-com:office:spreadsheet";

        internal static void WriteXmlSpreadsheet(Workbook workbook, string strFileName)
        {
            // One style for each look a cell has, numbered s1, s2, ...
            Dictionary<string, string> dctStyleIds = new Dictionary<string, string>();
            Dictionary<string, CellData> dctStyles = new Dictionary<string, CellData>();
            foreach (Worksheet sheet in workbook.Sheets)
            {
                foreach (SortedDictionary<int, CellData> row in sheet.Rows_.Values)
                {
                    foreach (CellData cell in row.Values)
                    {
                        string strKey = cell.StyleKey(sheet.SheetFormat);
                        if (!dctStyleIds.ContainsKey(strKey))
                        {
                            dctStyleIds.Add(strKey, "s" + (dctStyleIds.Count + 1).ToString());
                            dctStyles.Add(strKey, cell);
                        }
                    }
                }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(strFileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", NS);
                writer.WriteAttributeString("xmlns", "ss", null, NS);

                writer.WriteStartElement("Styles", NS);
                foreach (KeyValuePair<string, string> style in dctStyleIds)
                {
                    WriteStyle(writer, style.Value, dctStyles[style.Key], workbook);
                }
                writer.WriteEndElement();

                foreach (Worksheet sheet in workbook.Sheets)
                {
                    writer.WriteStartElement("Worksheet", NS);
                    writer.WriteAttributeString("Name", NS, sheet.Name);
                    writer.WriteStartElement("Table", NS);
                    foreach (KeyValuePair<int, SortedDictionary<int, CellData>> row in sheet.Rows_)
                    {
                        writer.WriteStartElement("Row", NS);
                        writer.WriteAttributeString("Index", NS, row.Key.ToString(CultureInfo.InvariantCulture));
                        foreach (KeyValuePair<int, CellData> cell in row.Value)
                        {
                            writer.WriteStartElement("Cell", NS);
                            writer.WriteAttributeString("Index", NS, cell.Key.ToString(CultureInfo.InvariantCulture));
                            writer.WriteAttributeString("StyleID", NS, dctStyleIds[cell.Value.StyleKey(sheet.SheetFormat)]);
                            if (cell.Value.Value != null)
                            {
                                writer.WriteStartElement("Data", NS);
                                // Only CLR numeric types are written as Number. A DateTime or a
                                // bool becomes a String cell in this stub, whereas Excel stores a
                                // date as a date serial number and a bool as a Boolean.
                                bool bNumber = IsNumber(cell.Value.Value);
                                writer.WriteAttributeString("Type", NS, bNumber ? "Number" : "String");
                                writer.WriteString(bNumber ? Convert.ToString(cell.Value.Value, CultureInfo.InvariantCulture) : Convert.ToString(cell.Value.Value));
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private static void WriteStyle(XmlWriter writer, string strId, CellData cell, Workbook workbook)
        {
            writer.WriteStartElement("Style", NS);
            writer.WriteAttributeString("ID", NS, strId);
            if (cell.HorizontalAlignment != null || cell.VerticalAlignment != null)
            {
                writer.WriteStartElement("Alignment", NS);
                if (cell.HorizontalAlignment != null)
                {
                    writer.WriteAttributeString("Horizontal", NS, AlignmentName(cell.HorizontalAlignment));
                }
                if (cell.VerticalAlignment != null)
                {
                    writer.WriteAttributeString("Vertical", NS, AlignmentName(cell.VerticalAlignment));
                }
                writer.WriteEndElement();
            }
            if (cell.Border)
            {
                writer.WriteStartElement("Borders", NS);
                foreach (string strPosition in new string[] { "Left", "Top", "Right", "Bottom" })
                {
                    writer.WriteStartElement("Border", NS);
                    writer.WriteAttributeString("Position", NS, strPosition);
                    writer.WriteAttributeString("LineStyle", NS, "Continuous");
                    writer.WriteAttributeString("Weight", NS, "2");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteStartElement("Font", NS);
            if (cell.Bold)
            {
                writer.WriteAttributeString("Bold", NS, "1");
            }
            if (cell.FontSize > 0)
            {
                writer.WriteAttributeString("Size", NS, cell.FontSize.ToString(CultureInfo.InvariantCulture));
            }
            if (cell.FontColor.HasValue)
            {
                writer.WriteAttributeString("Color", NS, HtmlColor(cell.FontColor.Value));
            }
            writer.WriteEndElement();
            if (cell.InteriorColor.HasValue)
            {
                writer.WriteStartElement("Interior", NS);
                writer.WriteAttributeString("Color", NS, HtmlColor(cell.InteriorColor.Value));
                writer.WriteAttributeString("Pattern", NS, "Solid");
                writer.WriteEndElement();
            }
            string strNumberFormat = cell.NumberFormat;
            if (strNumberFormat == null)
            {
                foreach (Worksheet sheet in workbook.Sheets)
                {
                    if (sheet.SheetFormat.NumberFormat != null)
                    {
                        strNumberFormat = sheet.SheetFormat.NumberFormat;
                        break;
                    }
                }
            }
            if (strNumberFormat != null)
            {
                writer.WriteStartElement("NumberFormat", NS);
                writer.WriteAttributeString("Format", NS, strNumberFormat);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is double || value is float || value is decimal || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        private static string AlignmentName(object value)
        {
            int n = Convert.ToInt32(value);
            if (n == (int)Constants.xlLeft) return "Left";
            if (n == (int)Constants.xlTop) return "Top";
            // This stub writes every alignment other than xlLeft and xlTop as Automatic, centre
            // and right included, whereas Excel centres or right-aligns such cells.
            return "Automatic";
        }

        private static string HtmlColor(System.Drawing.Color clr)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", clr.R, clr.G, clr.B);
        }
    }
}
