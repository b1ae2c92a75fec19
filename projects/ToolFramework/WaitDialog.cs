using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The dialog shown while a migration runs: the header as its title and the message.
    /// </summary>
    public class WaitDialog : Form
    {
        public WaitDialog(string strHeader, string strMessage)
        {
            Text = strHeader;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);
            Controls.Add(new Label { Text = strMessage, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
