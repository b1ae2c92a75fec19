// Stand-in for the maker's UI library, namespace Honeywell.Aegis.Menus: the popup menu that the
// docking manager shows on a docking window's caption, and its commands.
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.Aegis.Menus
{
    public delegate void CommandHandler(MenuCommand item);

    /// <summary>One entry of a PopupMenu.</summary>
    public class MenuCommand
    {
        public MenuCommand(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    /// <summary>A context menu of MenuCommands; Selected is raised with the command clicked.</summary>
    public class PopupMenu
    {
        private readonly ContextMenuStrip m_objStrip = new ContextMenuStrip();

        public event CommandHandler Selected;

        public void Add(MenuCommand objCommand)
        {
            ToolStripItem objItem = m_objStrip.Items.Add(objCommand.Text);
            objItem.Click += delegate { if (Selected != null) Selected(objCommand); };
        }

        public void Show(Control objControl, Point objPosition)
        {
            m_objStrip.Show(objControl, objPosition);
        }
    }
}
