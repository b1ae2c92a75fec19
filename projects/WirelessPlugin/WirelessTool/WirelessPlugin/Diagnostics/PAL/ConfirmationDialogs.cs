/*
 * Provides ToolDialogForm, a base that fixes the dialog frame and adds a confirm and cancel pair,
 * and builds the plug-in's confirmation dialogs on it. Each dialog's confirm handler first records
 * the choice in a field, then calls CloseConfirmed; cancel, Esc or the close box leave that field
 * at its start value. The three enable/disable forms turn the recorded choice and the state they
 * were opened with into their status enum, and the silencing form returns the chosen period as
 * text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Skeleton of the plug-in's small dialogs: fixed border, centred on the parent, without
    /// minimize and maximize box, not in the taskbar.
    /// </summary>
    public class ToolDialogForm : Form
    {
        protected ToolDialogForm(string strTitle, int iWidth, int iHeight)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = strTitle;
            ClientSize = new Size(iWidth, iHeight);
        }

        /// <summary>
        /// Adds the confirm and the cancel button at the bottom right (Esc cancels); a click on
        /// the confirm button runs confirmClick.
        /// </summary>
        protected Button AddButtons(string strConfirm, string strCancel, EventHandler confirmClick)
        {
            // Both buttons are 80 by 24, 12 pixels from the bottom and right edges with 6 between
            // them: at a client size of 364 by 96 the confirm button spans x 186 to 266 and the
            // cancel button 272 to 352, both at y 60.
            Button buttonConfirm = new Button { Text = strConfirm, Location = new Point(ClientSize.Width - 178, ClientSize.Height - 36), Size = new Size(80, 24) };
            // The cancel button's DialogResult closes a modal dialog by itself, with no handler.
            Button buttonCancel = new Button { Text = strCancel, Location = new Point(ClientSize.Width - 92, ClientSize.Height - 36), Size = new Size(80, 24), DialogResult = DialogResult.Cancel };
            // The confirm button has no DialogResult, so the dialog stays open until confirmClick
            // decides; a handler refuses simply by not calling CloseConfirmed.
            buttonConfirm.Click += confirmClick;
            Controls.AddRange(new Control[] { buttonConfirm, buttonCancel });
            CancelButton = buttonCancel;
            // Returned so a caller can make it the AcceptButton, as the gateway lock dialog does.
            return buttonConfirm;
        }

        /// <summary>
        /// Closes the dialog as confirmed (DialogResult.OK).
        /// </summary>
        protected void CloseConfirmed()
        {
            // The result is set before Close so the caller of ShowDialog gets OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Base of the enable/disable confirmations of the gateway trouble reportings: the message
    /// says what is on now and offers the opposite, or cancel.
    /// </summary>
    public class EnableDisableConfirmationForm : ToolDialogForm
    {
        /// <summary>
        /// The state the dialog was opened with; it picks the button text and, together with
        /// bChangeConfirmed, the result.
        /// </summary>
        protected readonly bool bCurrentlyEnabled;
        protected bool bChangeConfirmed;

        protected EnableDisableConfirmationForm(string strFeature, bool bCurrentlyEnabled) : base("SWIFT Tools", 364, 96)
        {
            this.bCurrentlyEnabled = bCurrentlyEnabled;
            Controls.Add(new Label
            {
                Location = new Point(12, 12),
                Size = new Size(340, 40),
                Text = strFeature + " is currently " + (bCurrentlyEnabled ? "enabled" : "disabled") + " on this gateway."
            });
            // The button offers the opposite of the current state: Disable Now while enabled,
            // Enable Now while disabled.
            AddButtons(bCurrentlyEnabled ? "Disable Now" : "Enable Now", "Cancel", delegate { bChangeConfirmed = true; CloseConfirmed(); });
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
                // Not confirmed gives CANCELED; confirmed gives DISABLE_NOW when the feature was
                // enabled and ENABLE_NOW when it was disabled. The other two forms map the same
                // way.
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
    public class Collapsing_Confirmation_New : ToolDialogForm
    {
        /// <summary>
        /// Stays false after No, Esc or closing the window.
        /// </summary>
        public bool bConfirmed = false;

        public Collapsing_Confirmation_New() : base("SWIFT Tools", 364, 96)
        {
            Controls.Add(new Label { Location = new Point(12, 12), Size = new Size(340, 40), Text = "Collapsing the mesh returns every device of this gateway's mesh to its start state. Continue?" });
            AddButtons("Yes", "No", delegate { bConfirmed = true; CloseConfirmed(); });
        }
    }

    /// <summary>
    /// Asks how long to silence the mesh; strTimeEntered holds the chosen period, or is empty
    /// when the user cancels.
    /// </summary>
    public class Silencing_Confirmation_New : ToolDialogForm
    {
        public ComboBox comboBoxSilenceTimeout;
        public string strTimeEntered = string.Empty;

        public Silencing_Confirmation_New() : base("SWIFT Tools", 364, 102)
        {
            Label labelMessage = new Label { Location = new Point(12, 12), Size = new Size(200, 20), Text = "Silence the mesh for:" };
            // DropDownList allows only the listed periods, and no item is selected at start.
            comboBoxSilenceTimeout = new ComboBox { Location = new Point(12, 36), Size = new Size(120, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxSilenceTimeout.Items.AddRange(new object[] { "30 Mins", "1 Hr", "2 Hrs", "4 Hrs", "8 Hrs", "16 Hrs", "24 Hrs" });
            Controls.AddRange(new Control[] { labelMessage, comboBoxSilenceTimeout });
            // The combo box text is copied as is, so OK with no period chosen also leaves
            // strTimeEntered empty.
            AddButtons("OK", "Cancel", delegate { strTimeEntered = comboBoxSilenceTimeout.Text; CloseConfirmed(); });
        }
    }

    /// <summary>
    /// Help window on zooming the topology view.
    /// </summary>
    public class ZoomingHelpForm : Form
    {
        /// <summary>
        /// Not built on ToolDialogForm: a fixed tool window with only the help text and no buttons.
        /// </summary>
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
