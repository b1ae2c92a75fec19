using System.Windows.Forms;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Borderless holder of the planning editor, placed inside the mesh configuration and
    /// topology screens. It is the editor's window: PlanningEditorAdaptor, added to it as its
    /// control, joins the window's activate, deactivate and closing events (CustomWindow).
    /// </summary>
    public class PlanningEditorUserControl : CustomWindow
    {
        public PlanningEditorUserControl()
        {
            Text = "Planning Editor";
            ShowInTaskbar = false;
        }
    }
}
