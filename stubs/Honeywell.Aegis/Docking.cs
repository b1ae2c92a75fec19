// Stand-in for the maker's UI library, namespace Honeywell.Aegis.Docking: a docking manager on
// plain WinForms. Each Content is a titled panel docked at one side of the host form; the
// manager shows and hides them, raises open/close events, and offers "show all"/"hide all" on a
// right click of a window's caption.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.Aegis.Common;
using Honeywell.Aegis.Menus;

namespace Honeywell.Aegis.Docking
{
    /// <summary>
    /// Adding a content records its State, adds it to the list only once, and then shows it. On
    /// first show, ShowContent builds the panel, docking it by State (Floating and DockLeft both
    /// dock left). It then adds the panel to the host, brings it to front and raises DockingWndOpen
    /// with the title. HideContent only hides the panel, so a later show reuses it, and then raises
    /// DockingWndClose. The title indexer returns the first content with that title, or null. The
    /// caption menu picks its action by comparing the chosen text with the show-all text, so any
    /// other choice hides all. A ContextMenu handler can cancel the menu. The constructor ignores
    /// its VisualStyle argument.
    /// </summary>
    public enum State
    {
        DockLeft,
        DockRight,
        DockTop,
        DockBottom,
        Floating
    }

    /// <summary>A docking window: a control with a title, docked in the host form.</summary>
    public class Content
    {
        private readonly DockingManager m_objManager;
        internal Panel m_objPanel;

        public Content(DockingManager objManager)
        {
            m_objManager = objManager;
            Visible = true;
        }

        public Control Control { get; set; }

        public string Title { get; set; }

        public bool Visible { get; set; }

        public State State { get; set; }

        public void BringToFront()
        {
            if (m_objPanel != null)
            {
                m_objPanel.BringToFront();
            }
        }
    }

    /// <summary>The docking windows of a manager, by position or by title.</summary>
    public class ContentCollection : CollectionBase
    {
        public Content this[int index]
        {
            get { return (Content)List[index]; }
        }

        public Content this[string strTitle]
        {
            get
            {
                foreach (Content objContent in List)
                {
                    if (objContent.Title == strTitle)
                    {
                        return objContent;
                    }
                }
                return null;
            }
        }

        public Content Add(Content objContent)
        {
            List.Add(objContent);
            return objContent;
        }

        public bool Contains(Content objContent)
        {
            return List.Contains(objContent);
        }
    }

    public class DockingManager
    {
        public delegate void DockingWndCloseHandler(string strWndName);
        public delegate void DockingWndOpenHandler(string strWndName);
        public delegate void ContextMenuHandler(PopupMenu objPopupMenu, CancelEventArgs cargs);

        public event DockingWndCloseHandler DockingWndClose;
        public event DockingWndOpenHandler DockingWndOpen;
        public event ContextMenuHandler ContextMenu;

        private readonly ContainerControl m_objHost;
        private readonly ContentCollection m_objContents = new ContentCollection();
        private string m_strShowAll = "Show All";
        private string m_strHideAll = "Hide All";

        public DockingManager(ContainerControl objHost, VisualStyle enmStyle)
        {
            m_objHost = objHost;
        }

        /// <summary>Docked windows are placed inside (after) this control of the host.</summary>
        public Control OuterControl { get; set; }

        public ContentCollection Contents
        {
            get { return m_objContents; }
        }

        public Content AddContentWithState(Content objContent, State enmState)
        {
            objContent.State = enmState;
            if (!m_objContents.Contains(objContent))
            {
                m_objContents.Add(objContent);
            }
            ShowContent(objContent);
            return objContent;
        }

        public void ShowContent(Content objContent)
        {
            if (objContent == null)
            {
                return;
            }
            if (objContent.m_objPanel == null)
            {
                objContent.m_objPanel = CreatePanel(objContent);
            }
            if (!m_objHost.Controls.Contains(objContent.m_objPanel))
            {
                m_objHost.Controls.Add(objContent.m_objPanel);
                // Docked windows go inside the outer control (toolbars stay outermost).
                objContent.m_objPanel.BringToFront();
            }
            objContent.m_objPanel.Visible = true;
            objContent.Visible = true;
            if (DockingWndOpen != null)
            {
                DockingWndOpen(objContent.Title);
            }
        }

        public void HideContent(Content objContent)
        {
            if (objContent == null)
            {
                return;
            }
            if (objContent.m_objPanel != null)
            {
                objContent.m_objPanel.Visible = false;
            }
            objContent.Visible = false;
            if (DockingWndClose != null)
            {
                DockingWndClose(objContent.Title);
            }
        }

        public void ShowAllContents()
        {
            foreach (Content objContent in m_objContents)
            {
                ShowContent(objContent);
            }
        }

        public void HideAllContents()
        {
            foreach (Content objContent in m_objContents)
            {
                HideContent(objContent);
            }
        }

        /// <summary>Sets the texts of the caption context menu.</summary>
        public void LocalizedContextMenuStrings(string strShowAll, string strHideAll)
        {
            m_strShowAll = strShowAll;
            m_strHideAll = strHideAll;
        }

        private Panel CreatePanel(Content objContent)
        {
            Panel objPanel = new Panel();
            objPanel.Width = 220;
            objPanel.Height = 160;
            switch (objContent.State)
            {
                case State.DockRight: objPanel.Dock = DockStyle.Right; break;
                case State.DockTop: objPanel.Dock = DockStyle.Top; break;
                case State.DockBottom: objPanel.Dock = DockStyle.Bottom; break;
                default: objPanel.Dock = DockStyle.Left; break;
            }

            Label objCaption = new Label();
            objCaption.Text = objContent.Title;
            objCaption.Dock = DockStyle.Top;
            objCaption.Height = 18;
            objCaption.BackColor = SystemColors.ActiveCaption;
            objCaption.ForeColor = SystemColors.ActiveCaptionText;
            objCaption.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    ShowCaptionMenu(objCaption, e.Location);
                }
            };

            if (objContent.Control != null)
            {
                objContent.Control.Dock = DockStyle.Fill;
                objPanel.Controls.Add(objContent.Control);
            }
            objPanel.Controls.Add(objCaption);
            return objPanel;
        }

        private void ShowCaptionMenu(Control objCaption, Point objPosition)
        {
            PopupMenu objPopupMenu = new PopupMenu();
            objPopupMenu.Add(new MenuCommand(m_strShowAll));
            objPopupMenu.Add(new MenuCommand(m_strHideAll));
            objPopupMenu.Selected += delegate(MenuCommand objCommand)
            {
                if (objCommand.Text == m_strShowAll)
                {
                    ShowAllContents();
                }
                else
                {
                    HideAllContents();
                }
            };
            CancelEventArgs cargs = new CancelEventArgs();
            if (ContextMenu != null)
            {
                ContextMenu(objPopupMenu, cargs);
            }
            if (!cargs.Cancel)
            {
                objPopupMenu.Show(objCaption, objPosition);
            }
        }
    }
}
