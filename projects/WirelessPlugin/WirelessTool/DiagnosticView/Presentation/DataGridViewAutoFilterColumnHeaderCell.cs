/*
 * Adds a drop-down filter to the column headers of a grid bound to a BindingSource over a
 * DataView. A left click on the 16-pixel strip at the header's right edge opens a menu of the
 * distinct values of the column's data property, read from every row of the underlying table.
 * Picking a value stores an equality condition for that column in a static table keyed by the
 * BindingSource, and the BindingSource's Filter becomes all stored conditions joined with AND.
 * GetFilterStatus reads the resulting row counts back for a status line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Column header cell of the event grids with a filter drop-down: a click on its arrow (or
    /// ShowDropDownList) lists the column's values, and choosing one filters the grid's
    /// BindingSource to the rows with that value; "(All)" removes the column's filter.
    /// </summary>
    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Text of the menu item whose Tag is null; ApplyFilter takes a null value as removing the
        /// column's condition.
        /// </summary>
        private const string ALL = "(All)";
        /// <summary>
        /// Width in pixels of the arrow strip; Paint and OnMouseDown both use it, so the drawn
        /// arrow and the clickable area match.
        /// </summary>
        private const int BUTTON_WIDTH = 16;

        /// <summary>Filter of each column, by column data property name.</summary>
        private static readonly Dictionary<BindingSource, Dictionary<string, string>> m_dctFilters = new Dictionary<BindingSource, Dictionary<string, string>>();

        /// <summary>
        /// Takes over the display settings of the cell it replaces, so swapping a column's header
        /// cell for this one keeps its text, tooltip and menu.
        /// </summary>
        public DataGridViewAutoFilterColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
        {
            this.ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
            this.ErrorText = oldHeaderCell.ErrorText;
            this.Tag = oldHeaderCell.Tag;
            this.ToolTipText = oldHeaderCell.ToolTipText;
            this.Value = oldHeaderCell.Value;
            this.ValueType = oldHeaderCell.ValueType;
            // Reading Style creates a style object when there is none; checking HasStyle first
            // leaves a cell without its own style still without one.
            if (oldHeaderCell.HasStyle)
            {
                this.Style = oldHeaderCell.Style;
            }
        }

        public DataGridViewAutoFilterColumnHeaderCell()
        {
        }

        /// <summary>
        /// Overridden so that copies the grid makes are again filtering header cells.
        /// </summary>
        public override object Clone()
        {
            return new DataGridViewAutoFilterColumnHeaderCell(this);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Draws a downward triangle 8 pixels wide and 4 high, centred in the strip: for Right
            // 200, Top 0 and Height 24 the strip runs from x 184 to 200 and the points are (188,
            // 10), (196, 10) and (192, 14).
            Rectangle button = ButtonBounds(cellBounds);
            int x = button.Left + button.Width / 2;
            int y = button.Top + button.Height / 2;
            graphics.FillPolygon(Brushes.Black, new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) });
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // e.X is relative to the cell, so it is compared with the displayed width: with a
            // width of 120, a left click at X 104 or more opens the list.
            Rectangle cell = this.DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            if (e.Button == MouseButtons.Left && e.X >= cell.Width - BUTTON_WIDTH)
            {
                ShowDropDownList();
                // Returning here keeps the click from also reaching the base header handling.
                return;
            }
            base.OnMouseDown(e);
        }

        private static Rectangle ButtonBounds(Rectangle cellBounds)
        {
            return new Rectangle(cellBounds.Right - BUTTON_WIDTH, cellBounds.Top, BUTTON_WIDTH, cellBounds.Height);
        }

        /// <summary>
        /// Opens the list of the column's values below the header.
        /// </summary>
        public void ShowDropDownList()
        {
            // Filtering needs a BindingSource whose list is a DataView; any other binding, or a
            // column whose data property is not in the table, shows nothing.
            BindingSource source = (this.DataGridView == null) ? null : this.DataGridView.DataSource as BindingSource;
            DataView view = (source == null) ? null : source.List as DataView;
            if (view == null || this.OwningColumn == null)
            {
                return;
            }
            string strColumn = this.OwningColumn.DataPropertyName;
            if (string.IsNullOrEmpty(strColumn) || !view.Table.Columns.Contains(strColumn))
            {
                return;
            }

            // Values come from view.Table, not the view, so the list offers every value even while
            // other columns' filters hide rows; SortedSet drops duplicates and sorts them, and
            // DBNull becomes an empty item.
            SortedSet<string> values = new SortedSet<string>();
            foreach (DataRow row in view.Table.Rows)
            {
                values.Add(Convert.ToString(row[strColumn]));
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(ALL).Tag = null;
            foreach (string strValue in values)
            {
                menu.Items.Add(strValue).Tag = strValue;
            }
            // The handler captures source and strColumn as they were when the menu opened; the
            // clicked item's Tag is the value, null for (All).
            menu.ItemClicked += (sender, args) => ApplyFilter(source, strColumn, (string)args.ClickedItem.Tag);
            Rectangle cell = this.DataGridView.GetCellDisplayRectangle(this.OwningColumn.Index, -1, false);
            menu.Show(this.DataGridView, new Point(cell.Left, cell.Bottom));
        }

        private static void ApplyFilter(BindingSource source, string strColumn, string strValue)
        {
            Dictionary<string, string> dctFilters;
            if (!m_dctFilters.TryGetValue(source, out dctFilters))
            {
                dctFilters = new Dictionary<string, string>();
                m_dctFilters.Add(source, dctFilters);
            }
            if (strValue == null)
            {
                dctFilters.Remove(strColumn);
            }
            else
            {
                // Both sides compare as strings; ] in the column name is escaped with a backslash
                // and single quotes in the value are doubled: column Type with value A'B gives
                // Convert([Type], 'System.String') = 'A''B'.
                dctFilters[strColumn] = string.Format("Convert([{0}], 'System.String') = '{1}'", strColumn.Replace("]", "\\]"), strValue.Replace("'", "''"));
            }
            // With no condition left the Filter is set to null, which shows every row again.
            source.Filter = (dctFilters.Count == 0) ? null : string.Join(" AND ", dctFilters.Values);
        }

        /// <summary>
        /// "n of m records found" while a filter is on, else an empty string.
        /// </summary>
        public static string GetFilterStatus(DataGridView dataGridView)
        {
            // The global count is written on every call, with or without a filter, and is 0 when
            // the grid has no BindingSource.
            BindingSource source = (dataGridView == null) ? null : dataGridView.DataSource as BindingSource;
            // The rows left after filtering, which the history window's export follows.
            DiagnosticsGlobal.nNumberOfHistoryEventsRowsAfterFiltering = (source == null) ? 0 : source.Count;
            if (source == null || string.IsNullOrEmpty(source.Filter))
            {
                return string.Empty;
            }
            DataView view = source.List as DataView;
            // With a DataView the total is the table's row count, so 12 rows left of 40 gives "12
            // of 40 records found".
            int nTotal = (view == null) ? source.Count : view.Table.Rows.Count;
            return string.Format("{0} of {1} records found", source.Count, nTotal);
        }
    }
}
