namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu
{
    /// <summary>
    /// The tool options a screen adds to the communicator's extra menu; each screen receives it
    /// through fillExtraMenu when it is shown.
    /// </summary>
    public class ToolOptionsHolder
    {
    }
}
