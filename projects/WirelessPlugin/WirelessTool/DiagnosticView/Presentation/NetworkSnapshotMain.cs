/*
 * Shows a list of bitmaps one at a time in a zooming picture box, with Previous and Next buttons
 * and an "n / m" label in a panel at the bottom. SnapshotBitmaps must be set before
 * StartSnapshotDisplay runs. It and both button handlers move nCurrentIndex and then call
 * ShowCurrentSnapshot, which shows the image, updates the label and enables each button only where
 * a step is possible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Window that shows the downloaded network snapshots (one bitmap of the topology per
    /// snapshot, drawn by DisplayAndCaptureScreenshots), one at a time with Previous/Next.
    /// </summary>
    public class NetworkSnapshotMain : ToolFramework.CustomWindow
    {
        private PictureBox picSnapshot;
        private Button btnPrevious;
        private Button btnNext;
        private Label lblPosition;
        /// <summary>
        /// Index into SnapshotBitmaps of the image shown; the handlers only change it within 0 to
        /// Count - 1.
        /// </summary>
        private int nCurrentIndex = 0;

        /// <summary>
        /// The snapshot images, in the order they are shown.
        /// </summary>
        public List<Bitmap> SnapshotBitmaps { get; set; }

        public NetworkSnapshotMain()
        {
            picSnapshot = new PictureBox();
            picSnapshot.Dock = DockStyle.Fill;
            picSnapshot.SizeMode = PictureBoxSizeMode.Zoom;
            picSnapshot.BackColor = Color.White;

            Panel pnlButtons = new Panel();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 36;

            btnPrevious = new Button();
            btnPrevious.Text = "< Previous";
            btnPrevious.SetBounds(8, 6, 100, 24);
            btnPrevious.Click += new EventHandler(btnPrevious_Click);

            btnNext = new Button();
            btnNext.Text = "Next >";
            btnNext.SetBounds(116, 6, 100, 24);
            btnNext.Click += new EventHandler(btnNext_Click);

            lblPosition = new Label();
            lblPosition.SetBounds(228, 10, 200, 20);

            pnlButtons.Controls.Add(btnPrevious);
            pnlButtons.Controls.Add(btnNext);
            pnlButtons.Controls.Add(lblPosition);

            // The filling picture box is added before the bottom-docked panel, so docking gives
            // the panel its 36 pixels first and the picture box the rest.
            this.Controls.Add(picSnapshot);
            this.Controls.Add(pnlButtons);
            this.Text = ControlStrings.NETWORK_SNAPSHOT;
            this.ClientSize = new Size(800, 600);
            this.FormClosing += new FormClosingEventHandler(NetworkSnapshotMain_FormClosing);
        }

        /// <summary>
        /// Shows the first snapshot. Returns false when there is none to show.
        /// </summary>
        public bool StartSnapshotDisplay()
        {
            // A null or empty list leaves the window unchanged and returns false, so the caller
            // can tell there is nothing to open.
            if (SnapshotBitmaps == null || SnapshotBitmaps.Count == 0)
            {
                return false;
            }
            nCurrentIndex = 0;
            ShowCurrentSnapshot();
            return true;
        }

        /// <summary>
        /// Needs a non-empty list and a valid index: with 3 bitmaps at index 0 the label reads "1 /
        /// 3", Previous is disabled and Next enabled.
        /// </summary>
        private void ShowCurrentSnapshot()
        {
            picSnapshot.Image = SnapshotBitmaps[nCurrentIndex];
            lblPosition.Text = (nCurrentIndex + 1).ToString() + " / " + SnapshotBitmaps.Count.ToString();
            btnPrevious.Enabled = nCurrentIndex > 0;
            btnNext.Enabled = nCurrentIndex < SnapshotBitmaps.Count - 1;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The index checks repeat the button states, so a click never moves past either end of
            // the list.
            if (SnapshotBitmaps != null && nCurrentIndex > 0)
            {
                nCurrentIndex--;
                ShowCurrentSnapshot();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (SnapshotBitmaps != null && nCurrentIndex < SnapshotBitmaps.Count - 1)
            {
                nCurrentIndex++;
                ShowCurrentSnapshot();
            }
        }

        /// <summary>
        /// Releases the image shown, so the window closes without holding a snapshot.
        /// </summary>
        public void NetworkSnapshotMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only detaches the image from the picture box; the bitmaps stay in SnapshotBitmaps
            // and are not disposed here.
            picSnapshot.Image = null;
        }
    }
}
