using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Dialog that shows the full details of one event of the history grid: a heading and the
    /// read-only text of the details.
    /// </summary>
    public class DisplayForm : Form
    {
        private Label lblHeader;
        private TextBox txtBody;
        private Button btnClose;

        public DisplayForm()
        {
            lblHeader = new Label();
            lblHeader.Dock = DockStyle.Top;
            lblHeader.Height = 24;
            lblHeader.Font = new Font(lblHeader.Font, FontStyle.Bold);

            txtBody = new TextBox();
            txtBody.Dock = DockStyle.Fill;
            txtBody.Multiline = true;
            txtBody.ReadOnly = true;
            txtBody.ScrollBars = ScrollBars.Vertical;

            btnClose = new Button();
            btnClose.Text = "Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.OK;

            this.Controls.Add(txtBody);
            this.Controls.Add(lblHeader);
            this.Controls.Add(btnClose);
            this.AcceptButton = btnClose;
            this.CancelButton = btnClose;
            this.ClientSize = new Size(420, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Sets the window title, the heading and the details text.
        /// </summary>
        public void DisplayContents(string strFormName, string strHeader, string strBody)
        {
            this.Text = strFormName;
            lblHeader.Text = strHeader;
            txtBody.Text = strBody;
            txtBody.SelectionLength = 0;
        }
    }
}
