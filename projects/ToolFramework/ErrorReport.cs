/*
 * Shows configuration errors in a read-only, one-column grid that fills the form. The constructor
 * builds the layout once, and FillGrid can be called again with a new list.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The list of configuration problems ConfigMgr found, one per row.
    /// </summary>
    public class ErrorReport : Form
    {
        private readonly DataGridView m_objGrid = new DataGridView();

        public ErrorReport()
        {
            Text = "Configuration errors";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 240);
            m_objGrid.Dock = DockStyle.Fill;
            m_objGrid.ReadOnly = true;
            // Without this the grid would show an empty new-entry row under the errors.
            m_objGrid.AllowUserToAddRows = false;
            m_objGrid.RowHeadersVisible = false;
            m_objGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_objGrid.Columns.Add("Error", "Error");
            Controls.Add(m_objGrid);
        }

        public void FillGrid(ArrayList arrErrors)
        {
            // Clearing first makes each call replace the previous list rather than add to it.
            m_objGrid.Rows.Clear();
            foreach (object objError in arrErrors)
            {
                m_objGrid.Rows.Add(objError);
            }
        }
    }
}
