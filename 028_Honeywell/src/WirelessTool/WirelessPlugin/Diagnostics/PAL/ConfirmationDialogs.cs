using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Base of the enable/disable confirmations of the gateway trouble reportings: the message
    /// says what is on now and offers the opposite, or cancel.
    /// </summary>
    public class EnableDisableConfirmationForm : Form
    {
        protected readonly bool bCurrentlyEnabled;
        protected bool bChangeConfirmed;

        protected EnableDisableConfirmationForm(string strFeature, bool bCurrentlyEnabled)
        {
            this.bCurrentlyEnabled = bCurrentlyEnabled;
            Label labelMessage = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(340, 40),
                Text = strFeature + " is currently " + (bCurrentlyEnabled ? "enabled" : "disabled") + " on this gateway."
            };
            Button buttonChange = new Button { Text = bCurrentlyEnabled ? "Disable Now" : "Enable Now", Location = new Point(196, 60), Size = new Size(80, 24) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(282, 60), Size = new Size(70, 24), DialogResult = DialogResult.Cancel };
            buttonChange.Click += delegate { bChangeConfirmed = true; DialogResult = DialogResult.OK; Close(); };
            Controls.AddRange(new Control[] { labelMessage, buttonChange, buttonCancel });
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(364, 96);
        }
    }

    public class ReportWeakLinksEnable_Confirmation : EnableDisableConfirmationForm
    {
        public ReportWeakLinksEnable_Confirmation(bool bCurrentlyEnabled) : base("Weak link trouble reporting", bCurrentlyEnabled)
        {
        }

        public ReportWeakLinks_StatusChangedFromWindow enumReportWeakLinks_StatusChangedFromWindow
        {
            get
            {
                return !bChangeConfirmed ? ReportWeakLinks_StatusChangedFromWindow.CANCELED :
                    (bCurrentlyEnabled ? ReportWeakLinks_StatusChangedFromWindow.DISABLE_NOW : ReportWeakLinks_StatusChangedFromWindow.ENABLE_NOW);
            }
        }
    }

    public class ReportMaxGatewayTroublesEnable_Confirmation : EnableDisableConfirmationForm
    {
        public ReportMaxGatewayTroublesEnable_Confirmation(bool bCurrentlyEnabled) : base("Max gateway trouble reporting", bCurrentlyEnabled)
        {
        }

        public ReportMaxGateway_StatusChangedFromWindow enumReportMaxGateway_StatusChangedFromWindow
        {
            get
            {
                return !bChangeConfirmed ? ReportMaxGateway_StatusChangedFromWindow.CANCELED :
                    (bCurrentlyEnabled ? ReportMaxGateway_StatusChangedFromWindow.DISABLE_NOW : ReportMaxGateway_StatusChangedFromWindow.ENABLE_NOW);
            }
        }
    }

    public class MeshToMeshSyncEnable_Confirmation : EnableDisableConfirmationForm
    {
        public MeshToMeshSyncEnable_Confirmation(bool bCurrentlyEnabled) : base("Mesh to mesh sync trouble reporting", bCurrentlyEnabled)
        {
        }

        public MeshToMeshSync_StatusChangedFromWindow enumReportMeshtoMesh_StatusChangedFromWindow
        {
            get
            {
                return !bChangeConfirmed ? MeshToMeshSync_StatusChangedFromWindow.CANCELED :
                    (bCurrentlyEnabled ? MeshToMeshSync_StatusChangedFromWindow.DISABLE_NOW : MeshToMeshSync_StatusChangedFromWindow.ENABLE_NOW);
            }
        }
    }

    /// <summary>
    /// Confirms collapsing the mesh; bConfirmed is true only after Yes.
    /// </summary>
    public class Collapsing_Confirmation_New : Form
    {
        public bool bConfirmed = false;

        public Collapsing_Confirmation_New()
        {
            Label labelMessage = new Label { Location = new Point(12, 12), Size = new Size(340, 40), Text = "Collapsing the mesh returns every device of this gateway's mesh to its start state. Continue?" };
            Button buttonYes = new Button { Text = "Yes", Location = new Point(196, 60), Size = new Size(75, 24) };
            Button buttonNo = new Button { Text = "No", Location = new Point(277, 60), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonYes.Click += delegate { bConfirmed = true; DialogResult = DialogResult.OK; Close(); };
            Controls.AddRange(new Control[] { labelMessage, buttonYes, buttonNo });
            CancelButton = buttonNo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(364, 96);
        }
    }

    /// <summary>
    /// Asks how long to silence the mesh; strTimeEntered holds the chosen period, or is empty
    /// when the user cancels.
    /// </summary>
    public class Silencing_Confirmation_New : Form
    {
        public ComboBox comboBoxSilenceTimeout;
        public string strTimeEntered = string.Empty;

        public Silencing_Confirmation_New()
        {
            Label labelMessage = new Label { Location = new Point(12, 12), Size = new Size(200, 20), Text = "Silence the mesh for:" };
            comboBoxSilenceTimeout = new ComboBox { Location = new Point(12, 36), Size = new Size(120, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxSilenceTimeout.Items.AddRange(new object[] { "30 Mins", "1 Hr", "2 Hrs", "4 Hrs", "8 Hrs", "16 Hrs", "24 Hrs" });
            Button buttonOK = new Button { Text = "OK", Location = new Point(196, 66), Size = new Size(75, 24) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(277, 66), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonOK.Click += delegate { strTimeEntered = comboBoxSilenceTimeout.Text; DialogResult = DialogResult.OK; Close(); };
            Controls.AddRange(new Control[] { labelMessage, comboBoxSilenceTimeout, buttonOK, buttonCancel });
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(364, 102);
        }
    }

    /// <summary>
    /// Help window on zooming the topology view.
    /// </summary>
    public class ZoomingHelpForm : Form
    {
        public ZoomingHelpForm()
        {
            Label labelHelp = new Label
            {
                Dock = DockStyle.Fill,
                Text = "Use the zoom slider or Ctrl + mouse wheel to zoom the topology. Drag with the mouse to move it."
            };
            Controls.Add(labelHelp);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Zooming Help";
            ClientSize = new Size(320, 80);
        }
    }
}
