using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// A toolbar button built from the TDL: the WinForms button plus the event map it raises.
    /// </summary>
    public class CustomToolbarItem : ToolStripButton
    {
        private EventMap m_objEventMap;

        public EventMap EventMap
        {
            get { return m_objEventMap; }
            set { m_objEventMap = value; }
        }
    }
}
