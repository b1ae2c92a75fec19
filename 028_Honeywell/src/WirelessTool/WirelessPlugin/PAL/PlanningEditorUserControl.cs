using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Borderless holder of the planning editor, placed inside the mesh configuration and
    /// topology screens.
    /// </summary>
    public class PlanningEditorUserControl : Form
    {
        public PlanningEditorUserControl()
        {
            Text = "Planning Editor";
            ShowInTaskbar = false;
        }
    }
}
