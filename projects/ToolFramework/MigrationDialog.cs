/*
 * Confirms and runs the migration of one project file. The constructor stores the path and
 * migration manager and builds a fixed-size layout. The Yes handler passes that stored path to
 * DoMigrate. The status label is shared between that handler and MigrationStatus, so a caller can
 * preset the message shown before the choice and read the result message afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Asks whether the project file, whose version is not the tool's, is to be migrated. Yes
    /// runs the migration (MigrationMgr.DoMigrate) and closes with Yes when it ran; No closes
    /// with No.
    /// </summary>
    public class MigrationDialog : Form
    {
        private readonly Label m_lblStatus = new Label();
        private readonly string m_strFilePath;
        private readonly MigrationMgr m_objMigrationMgr;

        public MigrationDialog(string strHeader, string strFilePath, MigrationMgr objMigrationMgr, IVersionMgr objIVersionMgr)
        {
            m_strFilePath = strFilePath;
            m_objMigrationMgr = objMigrationMgr;
            Text = strHeader;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 120);
            m_lblStatus.SetBounds(12, 12, 396, 60);
            Button btnYes = new Button { Text = "&Yes" };
            btnYes.SetBounds(240, 84, 80, 25);
            // Setting DialogResult closes the form when it is shown modally. The result message is
            // therefore mainly read back through MigrationStatus. A migration that did not run
            // closes with No, the same as the No button.
            btnYes.Click += delegate
            {
                MigrationResult objResult = m_objMigrationMgr.DoMigrate(m_strFilePath);
                m_lblStatus.Text = objResult.Message;
                DialogResult = objResult.Result ? DialogResult.Yes : DialogResult.No;
            };
            Button btnNo = new Button { Text = "&No", DialogResult = DialogResult.No };
            btnNo.SetBounds(328, 84, 80, 25);
            Controls.AddRange(new Control[] { m_lblStatus, btnYes, btnNo });
            // Enter runs the migration through Yes, and Esc answers No without touching the file.
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }

        public string MigrationStatus
        {
            get { return m_lblStatus.Text; }
            set { m_lblStatus.Text = value; }
        }
    }
}
