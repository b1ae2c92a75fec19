/*
 * Collects the old password and the new one twice in a fixed-size modal dialog, then sends them
 * with the stored user id to the server handler when OK is pressed. ChangePassword runs the checks
 * and the call and returns a message, or null on success. The click handler either shows that
 * message and keeps the dialog open, or closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace User_Management_Screens
{
	/// <summary>
	/// Modal dialog in which the logged-in user changes the password: the old password, the new
	/// one twice. The change is made through the server handler only when the old password is
	/// right and the two new ones match.
	/// </summary>
	public class ChangePasswordForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblOldPassword;
		private System.Windows.Forms.Label m_lblNewPassword;
		private System.Windows.Forms.Label m_lblConfirmPassword;
		public System.Windows.Forms.TextBox m_txtOldPassword;
		public System.Windows.Forms.TextBox m_txtNewPassword;
		public System.Windows.Forms.TextBox m_txtConfirmPassword;
		public System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;

		private uint m_uiUserId;
		/// <summary>
		/// Both fields are set before InitializeComponent and read only by ChangePassword. A null
		/// handler makes every attempt return the not-logged-on message.
		/// </summary>
		private CServerHandler m_objServerHandler;

		public ChangePasswordForm(uint uiUserId, CServerHandler objServerHandler)
		{
			m_uiUserId = uiUserId;
			m_objServerHandler = objServerHandler;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_lblOldPassword = new System.Windows.Forms.Label();
			this.m_lblNewPassword = new System.Windows.Forms.Label();
			this.m_lblConfirmPassword = new System.Windows.Forms.Label();
			this.m_txtOldPassword = new System.Windows.Forms.TextBox();
			this.m_txtNewPassword = new System.Windows.Forms.TextBox();
			this.m_txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_lblOldPassword.Location = new System.Drawing.Point(16, 20);
			this.m_lblOldPassword.Size = new System.Drawing.Size(120, 16);
			this.m_lblOldPassword.Text = "Old Password";
			this.m_lblNewPassword.Location = new System.Drawing.Point(16, 52);
			this.m_lblNewPassword.Size = new System.Drawing.Size(120, 16);
			this.m_lblNewPassword.Text = "New Password";
			this.m_lblConfirmPassword.Location = new System.Drawing.Point(16, 84);
			this.m_lblConfirmPassword.Size = new System.Drawing.Size(120, 16);
			this.m_lblConfirmPassword.Text = "Confirm Password";
			this.m_txtOldPassword.Location = new System.Drawing.Point(144, 16);
			this.m_txtOldPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtOldPassword.PasswordChar = '*';
			this.m_txtNewPassword.Location = new System.Drawing.Point(144, 48);
			this.m_txtNewPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtNewPassword.PasswordChar = '*';
			this.m_txtConfirmPassword.Location = new System.Drawing.Point(144, 80);
			this.m_txtConfirmPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtConfirmPassword.PasswordChar = '*';
			this.m_btnOK.Location = new System.Drawing.Point(144, 120);
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(229, 120);
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.Text = "Cancel";
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(322, 160);
			this.Controls.Add(this.m_lblOldPassword);
			this.Controls.Add(this.m_lblNewPassword);
			this.Controls.Add(this.m_lblConfirmPassword);
			this.Controls.Add(this.m_txtOldPassword);
			this.Controls.Add(this.m_txtNewPassword);
			this.Controls.Add(this.m_txtConfirmPassword);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Password";
			this.ResumeLayout(false);
		}

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			string strMessage = ChangePassword();
			if (strMessage != null)
			{
				MessageBox.Show(strMessage, "Change Password");
				return;
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Changes the password from the text boxes; returns null when done, else what was wrong.
		/// The boxes are emptied when the new passwords do not match or the old one is wrong.
		/// </summary>
		public string ChangePassword()
		{
			if (m_objServerHandler == null)
			{
				return "No user is logged on.";
			}
			// Only the new password is checked for blankness, so all-space input is refused. The
			// old password may be empty and is still passed on.
			if (m_txtNewPassword.Text.Trim().Length == 0)
			{
				return "Please enter the new password.";
			}
			if (!m_txtNewPassword.Text.Equals(m_txtConfirmPassword.Text))
			{
				m_txtNewPassword.Text = m_txtConfirmPassword.Text = string.Empty;
				return "The new password and Confirm password does not match.";
			}
			// Arguments go as user id, new password, then old password. Any false return is
			// reported as a wrong old password.
			if (!m_objServerHandler.ChangePassword(m_uiUserId, m_txtNewPassword.Text, m_txtOldPassword.Text))
			{
				m_txtOldPassword.Text = m_txtNewPassword.Text = m_txtConfirmPassword.Text = string.Empty;
				return "The old password is wrong.";
			}
			return null;
		}
	}
}
