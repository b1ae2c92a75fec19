using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Modal progress dialog shown while a long request runs (topology, statistics, resets,
    /// imports). Cancel asks for confirmation, then calls the action given to the constructor;
    /// the caller closes the dialog when the work ends.
    /// </summary>
    public class RetrieveForm : Form
    {
        private readonly Action actCancel;
        private string strCancelConfirmation = "Do you want to cancel the operation?";
        private bool bConfirmCancel = true;
        private Label labelMessage;
        private ProgressBar progressBar;
        private Button buttonCancel;

        public RetrieveForm(Action onCancel)
        {
            actCancel = onCancel;
            labelMessage = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter, Text = "Please wait..." };
            progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20, Style = ProgressBarStyle.Marquee };
            buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, Height = 28 };
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            Controls.Add(buttonCancel);
            Controls.Add(progressBar);
            Controls.Add(labelMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(360, 100);
        }

        public void setString(string strMessage)
        {
            labelMessage.Text = strMessage;
        }

        public void SetCancelConfirmationString(string strMessage)
        {
            strCancelConfirmation = strMessage;
        }

        /// <summary>
        /// Switches the bar from the running marquee to counting steps, one per item.
        /// </summary>
        public void SetProgressProperties(int iSteps)
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Minimum = 0;
            progressBar.Maximum = Math.Max(1, iSteps);
            progressBar.Step = 1;
            progressBar.Value = 0;
        }

        /// <summary>Lets the user cancel, or not.</summary>
        public void EnableCancel(bool bEnable)
        {
            buttonCancel.Enabled = bEnable;
        }

        /// <summary>Cancel then acts at once, without asking for confirmation.</summary>
        public void DisableConfirmationScreen()
        {
            bConfirmCancel = false;
        }

        public void ProgressStepUp()
        {
            if (progressBar.Style != ProgressBarStyle.Marquee && progressBar.Value < progressBar.Maximum)
            {
                progressBar.PerformStep();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (!bConfirmCancel || MessageBox.Show(this, strCancelConfirmation, "SWIFT Tools", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                buttonCancel.Enabled = false;
                if (actCancel != null)
                {
                    actCancel();
                }
            }
        }
    }
}
