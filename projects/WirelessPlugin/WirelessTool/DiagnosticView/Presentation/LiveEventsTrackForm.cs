using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// The live events tracker window DiagnosticPlugin keeps (liveEventsTrackerForm). The live
    /// event texts go to the topology screen (UpdateLiveEventsForm), so the window holds nothing
    /// of its own.
    /// </summary>
    public class LiveEventsTrackForm : Form
    {
        public LiveEventsTrackForm()
        {
            this.Text = ControlStrings.MESH_WIRELESS;
        }
    }
}
