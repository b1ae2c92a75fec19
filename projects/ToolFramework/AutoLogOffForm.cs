/*
 * Shows a small, centred, always-on-top window with a localized auto-logoff message, titled with
 * the tool name. Connect and Localize must both come before Initialize. Initialize returns false
 * and leaves both texts empty unless both the infrastructure and a resource manager are set.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The notice the main frame shows while the user is being logged off for being idle, and
    /// hides again when the user is back.
    /// </summary>
    public class AutoLogOffForm : Form
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private ResourceManager m_objRM;
        private readonly Label m_objMessage = new Label();

        public AutoLogOffForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            // TopMost keeps the notice above the main frame and other windows while it is shown.
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 80);
            m_objMessage.Dock = DockStyle.Fill;
            m_objMessage.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(m_objMessage);
        }

        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // The culture serves only as a guard here: the resource manager is kept only when both
            // arguments are given, and the culture itself is not stored.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
            }
        }

        public bool Initialize()
        {
            bool bRet = false;
            if (m_objIToolInfrastructure != null && m_objRM != null)
            {
                Text = m_objIToolInfrastructure.GetToolName();
                m_objMessage.Text = m_objRM.GetString("AUTO_LOGOFF_MESSAGE");
                bRet = true;
            }
            return bRet;
        }
    }
}
