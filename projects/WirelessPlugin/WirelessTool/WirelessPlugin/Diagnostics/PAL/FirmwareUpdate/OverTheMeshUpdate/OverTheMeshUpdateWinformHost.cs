using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// WinForms window of the WPF over-the-mesh update control: the control (pack choice, meshes
    /// in range, analysis) above an Update and a Cancel button. Update hands this host to the scan
    /// form and runs its mesh update (MUPerformFirmwareUpdate) for the selected mesh's gateway with
    /// the chosen pack's image; Cancel ends the running update. The control and its ElementHost
    /// are kept as plain object/Control fields, so this class, and the scan form that keeps it,
    /// load where WPF does not run.
    /// </summary>
    public class OverTheMeshUpdateWinformHost : Form
    {
        private object objUserControl;
        private Control elementHost;
        private Button btnUpdate;
        private Button btnCancel;
        private Label lblResult;
        private BackgroundWorker workerUpdate;

        public OverTheMeshUpdateUserControl overTheMeshUpdateUserControl
        {
            get { return (OverTheMeshUpdateUserControl)objUserControl; }
        }

        public OverTheMeshUpdateWinformHost()
        {
            btnUpdate = new Button { Text = "Update", Dock = DockStyle.Right, Width = 90 };
            btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, Width = 90, Visible = false };
            lblResult = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            panelButtons.Controls.AddRange(new Control[] { lblResult, btnUpdate, btnCancel });
            btnUpdate.Click += new EventHandler(btnUpdate_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            workerUpdate = new BackgroundWorker();
            workerUpdate.DoWork += new DoWorkEventHandler(workerUpdate_DoWork);
            workerUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerUpdate_RunWorkerCompleted);
            HostControl();
            Controls.Add(panelButtons);
            Text = "Over The Mesh Update";
            Width = 900;
            Height = 600;
        }

        /// <summary>Creates the WPF control in its ElementHost (the only place WPF types are touched).</summary>
        private void HostControl()
        {
            OverTheMeshUpdateUserControl objControl = new OverTheMeshUpdateUserControl();
            objUserControl = objControl;
            elementHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = objControl };
            Controls.Add(elementHost);
        }

        /// <summary>
        /// The gateway of the mesh chosen in the control and the image over the mesh (the pack's
        /// device file the control selected): both must be there before the update runs.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (workerUpdate.IsBusy || WirelessPlugin.objScanForm == null)
            {
                return;
            }
            MeshDetails objMesh = overTheMeshUpdateUserControl.MeshesInRange == null ? null
                : overTheMeshUpdateUserControl.MeshesInRange.FirstOrDefault(mesh => mesh.SelectedGateway);
            WirelessNode wNode = objMesh == null ? null : WirelessPlugin.objScanForm.giveGatewayNode(objMesh.GatewaySerialNo);
            string strFilename = overTheMeshUpdateUserControl.selectedFirmwareItemFileName;
            if (wNode == null || string.IsNullOrEmpty(strFilename))
            {
                lblResult.Text = "Select a firmware version and a mesh in range.";
                return;
            }
            btnUpdate.Enabled = false;
            btnCancel.Visible = true;
            lblResult.Text = "Updating mesh " + objMesh.GatewaySerialNo + "...";
            workerUpdate.RunWorkerAsync(new object[] { wNode, strFilename });
        }

        private void workerUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arrArguments = (object[])e.Argument;
            OverTheMeshUpdateWinformHost objHost = this;
            WirelessPlugin.objScanForm.MUSetWinhostObj(ref objHost);
            e.Result = WirelessPlugin.objScanForm.MUPerformFirmwareUpdate((WirelessNode)arrArguments[0], (string)arrArguments[1], ref objHost, ref btnCancel);
        }

        private void workerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnUpdate.Enabled = true;
            btnCancel.Visible = false;
            lblResult.Text = (e.Error == null && (int)e.Result == 0) ? "Mesh update finished." : "Mesh update failed.";
        }

        /// <summary>The running update stops at its next step (the scan form checks this flag after each).</summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
        }
    }
}
