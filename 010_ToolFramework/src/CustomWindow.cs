using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// A document or docking window of the main frame: a form whose first control is the view it
    /// shows, with the view XML it was built from and its help topic.
    /// </summary>
    public class CustomWindow : Form
    {
        private string m_strInfoXML;
        private string m_strHelpId;

        public string InfoXML
        {
            get { return m_strInfoXML; }
            set { m_strInfoXML = value; }
        }

        public string HelpId
        {
            get { return m_strHelpId; }
            set { m_strHelpId = value; }
        }
    }
}
