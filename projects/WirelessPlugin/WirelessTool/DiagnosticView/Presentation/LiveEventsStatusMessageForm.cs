using System.Drawing;
using System.Windows.Forms;
using PopupMessages____MOVED = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Modal "please wait" message shown while live events are being stopped
    /// (HandleStopLiveEventsMessageFreeze); the plug-in closes it when the stop is done.
    /// </summary>
    public class LiveEventsStatusMessageForm : Form
    {
        private Label lblMessage;

        public LiveEventsStatusMessageForm()
        {
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Text = PopupMessages____MOVED.STOP_LIVE_EVENTS_MESSAGE;
            this.Controls.Add(lblMessage);
            this.Text = ControlStrings.MESH_WIRELESS;
            this.ClientSize = new Size(320, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
