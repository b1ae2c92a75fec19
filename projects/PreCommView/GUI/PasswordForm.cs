/*
 * Collects a password typed twice and hands the outcome on through two static fields instead of a
 * return value. The constructor marks the dialog as cancelled, and only a successful OK clears
 * that mark after storing the password. Enter runs OK and Escape runs Cancel through AcceptButton
 * and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Asks for the password a factory fresh gateway is given when its profile is sent. The
    /// password is typed twice; OK keeps it in strFactoryPassword only when both entries match
    /// and are not empty. Closing the dialog any other way sets
    /// PrecommissionDevice.bIsPasswordCancelled, which Send reads after ShowDialog.
    /// </summary>
    public class PasswordForm : Form
    {
        #region Private Members

        /// <summary>
        /// Last password accepted by the dialog
        /// </summary>
        public static string strFactoryPassword = string.Empty;

        private Label lblPassword;
        private Label lblConfirm;
        private TextBox txtPassword;
        private TextBox txtConfirm;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region Constructor

        public PasswordForm()
        {
            InitializeComponent();
            // Counts as cancelled until OK accepts a password.
            PrecommissionDevice.bIsPasswordCancelled = true;
        }

        #endregion

        #region Control Method

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty first box or any difference fails, for example 'abc' against 'abC'; only
            // the confirm box is cleared, and the dialog stays open for another try.
            if (txtPassword.Text == string.Empty || txtPassword.Text != txtConfirm.Text)
            {
                MessageBox.Show(ControlStrings.E_PASSWORD_FAIL, ControlStrings.MESHWIRELESSTOOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtConfirm.Text = string.Empty;
                return;
            }
            // Static, so the value outlives this dialog until the next accepted password
            // overwrites it.
            strFactoryPassword = txtPassword.Text;
            PrecommissionDevice.bIsPasswordCancelled = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            PrecommissionDevice.bIsPasswordCancelled = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        private void InitializeComponent()
        {
            this.lblPassword = new Label();
            this.lblConfirm = new Label();
            this.txtPassword = new TextBox();
            this.txtConfirm = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 15);
            this.lblPassword.Text = "Password";

            this.txtPassword.Location = new Point(120, 12);
            this.txtPassword.Size = new Size(190, 20);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;

            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new Point(12, 41);
            this.lblConfirm.Text = "Confirm password";

            this.txtConfirm.Location = new Point(120, 38);
            this.txtConfirm.Size = new Size(190, 20);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.UseSystemPasswordChar = true;

            this.btnOK.Location = new Point(154, 70);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.Location = new Point(235, 70);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(322, 105);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "PasswordForm";
            this.Text = ControlStrings.MESHWIRELESSTOOL;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
