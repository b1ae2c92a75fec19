// Stand-in for Microsoft.Office.Interop.Excel: a worksheet and its cell ranges, kept in memory.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps a worksheet's cells in memory as a sorted map from row to column to cell data, beside
    /// one sheet-wide format and one format per column. A Range is a rectangle of 1-based bounds on
    /// the sheet. Its value and format setters all go through Apply. For the whole sheet, Apply
    /// writes the sheet format. For whole columns, it writes each column's format and the cells
    /// already made in that column. For any other rectangle, it creates each cell with GetCell. A
    /// cell made later in a formatted column starts as a copy of that column's format.
    /// </summary>
    public class Worksheet
    {
        internal const int MAX_ROWS = 1048576;
        internal const int MAX_COLUMNS = 16384;

        /// <summary>Cells that hold a value or a format, by row and column (1-based).</summary>
        internal readonly SortedDictionary<int, SortedDictionary<int, CellData>> Rows_ = new SortedDictionary<int, SortedDictionary<int, CellData>>();

        /// <summary>Format set on the whole sheet (Cells.NumberFormat, ...).</summary>
        internal readonly CellData SheetFormat = new CellData();

        /// <summary>Formats set on whole columns (EntireColumn), kept once by column; a cell made in such a column starts with its column's format.</summary>
        internal readonly Dictionary<int, CellData> ColumnFormats = new Dictionary<int, CellData>();

        public Worksheet(string strName)
        {
            Name = strName;
            Range = new RangeIndexer(this);
        }

        public string Name { get; set; }

        /// <summary>All cells of the sheet; Cells[row, column] is one cell.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, MAX_ROWS, MAX_COLUMNS); }
        }

        /// <summary>Range["A1", "E10"], or Range["B3"].</summary>
        public RangeIndexer Range { get; private set; }

        public Range Rows
        {
            get { return Cells; }
        }

        public Range Columns
        {
            get { return Cells; }
        }

        internal CellData GetCell(int nRow, int nColumn, bool bCreate)
        {
            SortedDictionary<int, CellData> row;
            if (!Rows_.TryGetValue(nRow, out row))
            {
                if (!bCreate)
                {
                    return null;
                }
                row = new SortedDictionary<int, CellData>();
                Rows_.Add(nRow, row);
            }
            CellData cell;
            if (!row.TryGetValue(nColumn, out cell))
            {
                if (!bCreate)
                {
                    return null;
                }
                CellData columnFormat;
                cell = ColumnFormats.TryGetValue(nColumn, out columnFormat) ? columnFormat.CopyFormat() : new CellData();
                row.Add(nColumn, cell);
            }
            return cell;
        }

        /// <summary>
        /// Row and column of an A1-style address: "C12" is row 12, column 3.
        /// </summary>
        internal static void ParseAddress(string strAddress, out int nRow, out int nColumn)
        {
            strAddress = strAddress.Replace("$", string.Empty).Trim().ToUpperInvariant();
            int i = 0;
            nColumn = 0;
            while (i < strAddress.Length && char.IsLetter(strAddress[i]))
            {
                nColumn = nColumn * 26 + (strAddress[i] - 'A' + 1);
                i++;
            }
            if (nColumn == 0 || i == strAddress.Length)
            {
                throw new ArgumentException("Not a cell address: " + strAddress);
            }
            nRow = int.Parse(strAddress.Substring(i));
        }
    }

    /// <summary>
    /// The Range[...] property of a worksheet.
    /// </summary>
    public class RangeIndexer
    {
        private readonly Worksheet m_objSheet;

        internal RangeIndexer(Worksheet objSheet)
        {
            m_objSheet = objSheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                string strFirst = Convert.ToString(Cell1);
                string strLast = (Cell2 == null || Cell2 == Type.Missing) ? strFirst : Convert.ToString(Cell2);
                if (strFirst.Contains(":") && strLast == strFirst)
                {
                    string[] arr = strFirst.Split(':');
                    strFirst = arr[0];
                    strLast = arr[1];
                }
                int nRow1, nColumn1, nRow2, nColumn2;
                Worksheet.ParseAddress(strFirst, out nRow1, out nColumn1);
                Worksheet.ParseAddress(strLast, out nRow2, out nColumn2);
                return new Range(m_objSheet, Math.Min(nRow1, nRow2), Math.Min(nColumn1, nColumn2), Math.Max(nRow1, nRow2), Math.Max(nColumn1, nColumn2));
            }
        }
    }

    /// <summary>
    /// A rectangle of cells. Setting a format sets it on every cell of the rectangle.
    /// </summary>
    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int Row1, Column1, Row2, Column2;

        internal Range(Worksheet objSheet, int nRow1, int nColumn1, int nRow2, int nColumn2)
        {
            Sheet = objSheet;
            Row1 = nRow1;
            Column1 = nColumn1;
            Row2 = nRow2;
            Column2 = nColumn2;
        }

        private bool IsWholeSheet
        {
            get { return Row1 == 1 && Column1 == 1 && Row2 == Worksheet.MAX_ROWS && Column2 == Worksheet.MAX_COLUMNS; }
        }

        /// <summary>
        /// Cells[row, column]: the cell at that place, counted from this range's first cell.
        /// Setting it sets the cell's value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int nRow = Row1 + Convert.ToInt32(RowIndex) - 1;
                int nColumn = Column1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, nRow, nColumn, nRow, nColumn);
            }
            set
            {
                int nRow = Row1 + Convert.ToInt32(RowIndex) - 1;
                int nColumn = Column1 + Convert.ToInt32(ColumnIndex) - 1;
                Sheet.GetCell(nRow, nColumn, true).Value = value;
            }
        }

        /// <summary>The value of the range's first cell.</summary>
        public object Value2
        {
            get
            {
                // Only the first cell's value is read, even for a range of many cells. Excel
                // returns a two-dimensional array of values there.
                CellData cell = Sheet.GetCell(Row1, Column1, false);
                return cell == null ? null : cell.Value;
            }
            set { Apply(c => c.Value = value); }
        }

        /// <summary>The whole columns the range spans.</summary>
        public Range EntireColumn
        {
            get { return new Range(Sheet, 1, Column1, Worksheet.MAX_ROWS, Column2); }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public Interior Interior
        {
            get { return new Interior(this); }
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        public object HorizontalAlignment
        {
            set { Apply(c => c.HorizontalAlignment = value); }
        }

        public object VerticalAlignment
        {
            set { Apply(c => c.VerticalAlignment = value); }
        }

        public object NumberFormat
        {
            set { Apply(c => c.NumberFormat = Convert.ToString(value)); }
        }

        /// <summary>
        /// Draws a border round the range: here every cell of it gets the border.
        /// </summary>
        public object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            // All four arguments are ignored. Every cell of the range is marked as bordered, not
            // only the outer edge as in Excel.
            Apply(c => c.Border = true);
            return null;
        }

        /// <summary>
        /// Column widths and row heights follow the contents in the written file, so there is
        /// nothing to store.
        /// </summary>
        public object AutoFit()
        {
            return null;
        }

        internal void Apply(Action<CellData> action)
        {
            if (IsWholeSheet)
            {
                action(Sheet.SheetFormat);
                return;
            }
            if (Row1 == 1 && Row2 == Worksheet.MAX_ROWS)
            {
                // Whole columns: the columns' formats and the cells already made in them.
                for (int nColumn = Column1; nColumn <= Column2; nColumn++)
                {
                    CellData columnFormat;
                    if (!Sheet.ColumnFormats.TryGetValue(nColumn, out columnFormat))
                    {
                        columnFormat = new CellData();
                        Sheet.ColumnFormats.Add(nColumn, columnFormat);
                    }
                    action(columnFormat);
                    foreach (SortedDictionary<int, CellData> row in Sheet.Rows_.Values)
                    {
                        CellData cell;
                        if (row.TryGetValue(nColumn, out cell))
                        {
                            action(cell);
                        }
                    }
                }
                return;
            }
            for (int nRow = Row1; nRow <= Row2; nRow++)
            {
                for (int nColumn = Column1; nColumn <= Column2; nColumn++)
                {
                    action(Sheet.GetCell(nRow, nColumn, true));
                }
            }
        }
    }

    public class Font
    {
        private readonly Range m_objRange;

        internal Font(Range objRange)
        {
            m_objRange = objRange;
        }

        public object Bold
        {
            set { bool b = Convert.ToBoolean(value); m_objRange.Apply(c => c.Bold = b); }
        }

        public object Size
        {
            set { double d = Convert.ToDouble(value); m_objRange.Apply(c => c.FontSize = d); }
        }

        /// <summary>An Excel colour number (0xBBGGRR) or a System.Drawing.Color.</summary>
        public object Color
        {
            set { System.Drawing.Color clr = CellData.ToColor(value); m_objRange.Apply(c => c.FontColor = clr); }
        }
    }

    public class Interior
    {
        private readonly Range m_objRange;

        internal Interior(Range objRange)
        {
            m_objRange = objRange;
        }

        /// <summary>An Excel colour number (0xBBGGRR) or a System.Drawing.Color.</summary>
        public object Color
        {
            set { System.Drawing.Color clr = CellData.ToColor(value); m_objRange.Apply(c => c.InteriorColor = clr); }
        }

        /// <summary>An index into Excel's standard 56-colour palette.</summary>
        public object ColorIndex
        {
            set { System.Drawing.Color clr = CellData.FromColorIndex(Convert.ToInt32(value)); m_objRange.Apply(c => c.InteriorColor = clr); }
        }
    }

    public class Borders
    {
        private readonly Range m_objRange;

        internal Borders(Range objRange)
        {
            m_objRange = objRange;
        }

        public object LineStyle
        {
            // The value is ignored, so any setting turns the border on. In Excel, xlLineStyleNone
            // removes the border.
            set { m_objRange.Apply(c => c.Border = true); }
        }

        public object Weight
        {
            set { m_objRange.Apply(c => c.Border = true); }
        }
    }

    /// <summary>
    /// One cell: its value and its format.
    /// </summary>
    internal class CellData
    {
        public object Value;
        public bool Bold;
        public double FontSize;
        public System.Drawing.Color? FontColor;
        public System.Drawing.Color? InteriorColor;
        public object HorizontalAlignment;
        public object VerticalAlignment;
        public string NumberFormat;
        public bool Border;

        private static readonly int[] PALETTE =
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
            0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
            0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
            0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
            0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
            0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333
        };

        internal static System.Drawing.Color FromColorIndex(int nIndex)
        {
            // Any index outside the palette gives white here. Excel instead takes xlColorIndexNone
            // to clear the fill.
            if (nIndex < 1 || nIndex > PALETTE.Length)
            {
                return System.Drawing.Color.White;
            }
            return System.Drawing.Color.FromArgb(PALETTE[nIndex - 1] | unchecked((int)0xFF000000));
        }

        internal static System.Drawing.Color ToColor(object value)
        {
            if (value is System.Drawing.Color)
            {
                return (System.Drawing.Color)value;
            }
            int nBgr = Convert.ToInt32(value);
            return System.Drawing.Color.FromArgb(nBgr & 0xFF, (nBgr >> 8) & 0xFF, (nBgr >> 16) & 0xFF);
        }

        /// <summary>A new cell with this one's format and no value.</summary>
        internal CellData CopyFormat()
        {
            CellData cell = (CellData)MemberwiseClone();
            cell.Value = null;
            return cell;
        }

        /// <summary>A key that is equal for cells that look the same.</summary>
        internal string StyleKey(CellData sheetFormat)
        {
            string strNumberFormat = NumberFormat ?? sheetFormat.NumberFormat;
            return string.Join("|", Bold, FontSize, FontColor, InteriorColor, HorizontalAlignment, VerticalAlignment, strNumberFormat, Border);
        }
    }
}
