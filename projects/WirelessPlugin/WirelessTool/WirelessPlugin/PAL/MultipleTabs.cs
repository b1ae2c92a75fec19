using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// MDI child that hosts the current view plug-in of the jobsite.
    /// </summary>
    public class MultipleTabs : CustomWindow
    {
        public IWirelessViewPlugin m_CurrentPlugin;
        public IToolInfrastructure m_objIToolInfrastructure;
        public Entity m_objRootEntity;

        public MultipleTabs()
        {
            Text = "Views";
        }
    }
}
