using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// A menu item (also a drop-down item of a toolbar) built from the TDL: the WinForms menu item
    /// plus the menu code DefaultMenuHandler switches on, the event map of plug-in menus, the
    /// access-control flag and whether the item came from the framework or the plug-in TDL.
    /// </summary>
    public class CustomMenuItem : ToolStripMenuItem
    {
        private int m_nMenuCode;
        private EventMap m_objEventMap;
        private bool m_bAccessControl;
        private enmType m_enmMenuType = enmType.Framework;
        private bool m_bVisibleINUI = true;

        public CustomMenuItem()
        {
        }

        public CustomMenuItem(string strText)
            : base(strText)
        {
        }

        public int MenuCode
        {
            get { return m_nMenuCode; }
            set { m_nMenuCode = value; }
        }

        public EventMap EventMap
        {
            get { return m_objEventMap; }
            set { m_objEventMap = value; }
        }

        public bool AccessControl
        {
            get { return m_bAccessControl; }
            set { m_bAccessControl = value; }
        }

        /// <summary>Whether the item is shown by the UI's own rules (licence, user role); the
        /// menu manager keeps hidden items hidden when it shows or enables menus.</summary>
        public bool VisibleINUI
        {
            get { return m_bVisibleINUI; }
            set { m_bVisibleINUI = value; }
        }

        public enmType MenuType
        {
            get { return m_enmMenuType; }
            set { m_enmMenuType = value; }
        }
    }
}
