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

        /// <summary>
        /// Raised when the window becomes active, stops being active and is about to close, so an
        /// editor shown in it can join and leave the framework's events (its entity is the Tag).
        /// </summary>
        public event EditorActivateHandler EditorActivate;
        public event EditorActivateHandler EditorInActivate;
        public event EditorActivateHandler EditorClosing;

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            if (EditorActivate != null)
            {
                EditorActivate("EditorActivate", this.Text, this.Tag);
            }
        }

        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);
            if (EditorInActivate != null)
            {
                EditorInActivate("EditorInActivate", this.Text, this.Tag);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && EditorClosing != null)
            {
                EditorClosing("EditorClosing", this.Text, this.Tag);
            }
        }
        /// <summary>Where the main frame shows the window (a plug-in's screens ask for TOPMOST).</summary>
        public enmWindowType WindowType { get; set; }
        /// <summary>The state a plug-in gives its window; Inactive until it is used.</summary>
        public CustomWindowState State { get; set; }
    }
}
