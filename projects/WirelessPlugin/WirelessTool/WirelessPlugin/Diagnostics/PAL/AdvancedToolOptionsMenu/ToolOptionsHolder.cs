namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu
{
    /// <summary>
    /// The communicator's command menu (ScanForm.extraMenuGlobal), opened on its list: the
    /// communicator's commands for the nodes ticked in the list, and those each screen adds
    /// through fillExtraMenu when it is shown.
    /// </summary>
    public class ToolOptionsHolder : System.Windows.Forms.ContextMenuStrip
    {
    }
}
