/*
 * A fixed dialog that lists user entries and tells the user why they are listed, using a role
 * label chosen by the caller. The constructor stores that label before InitializeComponent runs,
 * so the first label text built by the designer code already contains it. Each ShowList overload
 * clears the list and adds one row per element's ToString. It then rewrites the label for either
 * the modification case or the deletion case and shows the form modally. The single column is
 * added on Load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace User_Management_Screens
{
	public class UMAffectedUsersForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox m_gpAffectedUsers;
		private System.Windows.Forms.ListView m_listAffectedUser;
		private System.Windows.Forms.Button m_btnClose;

		private System.Windows.Forms.Label m_lblAffectedUsers;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Defaults used when the constructor gets a null or empty name; m_strRole is spliced into
		/// every label message.
		/// </summary>
		private string m_strRole = "Role";
		private string m_strRoleManager = "Role Manager";

		public UMAffectedUsersForm(string strRoleName ,string strRoleManagerName)
		{
			// The assignment has to come before InitializeComponent, because that method reads
			// m_strRole into the label.
			if(strRoleName != null && strRoleName != "")
			{
				m_strRole = strRoleName;
			}
			if(strRoleManagerName != null && strRoleManagerName != "")
			{
				m_strRoleManager = strRoleManagerName +"  ";
			}
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }				
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_gpAffectedUsers = new System.Windows.Forms.GroupBox();
			this.m_lblAffectedUsers = new System.Windows.Forms.Label();
			this.m_listAffectedUser = new System.Windows.Forms.ListView();
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_gpAffectedUsers.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_gpAffectedUsers
			// 
			this.m_gpAffectedUsers.Controls.Add(this.m_lblAffectedUsers);
			this.m_gpAffectedUsers.Controls.Add(this.m_listAffectedUser);
			this.m_gpAffectedUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_gpAffectedUsers.Location = new System.Drawing.Point(8, 8);
			this.m_gpAffectedUsers.Name = "m_gpAffectedUsers";
			this.m_gpAffectedUsers.Size = new System.Drawing.Size(344, 304);
			this.m_gpAffectedUsers.TabIndex = 0;
			this.m_gpAffectedUsers.TabStop = false;
			this.m_gpAffectedUsers.Text = "Affected Users";
			// 
			// m_lblAffectedUsers
			// 
			this.m_lblAffectedUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAffectedUsers.Location = new System.Drawing.Point(16, 24);
			this.m_lblAffectedUsers.Name = "m_lblAffectedUsers";
			this.m_lblAffectedUsers.Size = new System.Drawing.Size(296, 72);
			this.m_lblAffectedUsers.TabIndex = 1;
            this.m_lblAffectedUsers.Text = "Following Users will get affected because of the modifications done in the " + m_strRole + ".";
            // 
			// m_listAffectedUser
			// 
			this.m_listAffectedUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listAffectedUser.FullRowSelect = true;
			this.m_listAffectedUser.GridLines = true;
			this.m_listAffectedUser.HideSelection = false;
			this.m_listAffectedUser.Location = new System.Drawing.Point(16, 104);
			this.m_listAffectedUser.MultiSelect = false;
			this.m_listAffectedUser.Name = "m_listAffectedUser";
			this.m_listAffectedUser.Size = new System.Drawing.Size(304, 192);
			this.m_listAffectedUser.TabIndex = 0;
			this.m_listAffectedUser.View = System.Windows.Forms.View.Details;
			// 
			// m_btnClose
			// 
			this.m_btnClose.Location = new System.Drawing.Point(280, 320);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.TabIndex = 1;
			this.m_btnClose.Text = "Close";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// UMAffectedUsersForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(362, 351);
			this.Controls.Add(this.m_btnClose);
			this.Controls.Add(this.m_gpAffectedUsers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UMAffectedUsersForm";
			this.Text = "Affected Users";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.UMAffectedUsersForm_Load);
			this.m_gpAffectedUsers.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Modification case: the list must not be null, and each element becomes one row through
		/// ToString, so three elements give three rows.
		/// </summary>
		public void ShowList(ArrayList affectedUsers)
		{
			m_listAffectedUser.Items.Clear();
			int iCount = 0;
			for(iCount =0 ; iCount < affectedUsers.Count ; iCount++)
			{
				m_listAffectedUser.Items.Add(new ListViewItem(affectedUsers[iCount].ToString()));
			}
			m_lblAffectedUsers.Text ="Following users will get affected because of the modifications done in the " + m_strRole + ".";
			// ShowDialog blocks, so the caller resumes only after the user closes the dialog.
			ShowDialog();
		}

		/// <summary>
		/// Deletion case: the bool is never read and only selects this overload and its refusal
		/// message; a null list returns without showing the dialog.
		/// </summary>
		public void ShowList(ArrayList affectedUsers ,bool delete)
		{
			if(affectedUsers == null)
			{
				return;
			}
			m_listAffectedUser.Items.Clear();
			int iCount = 0;
			for(iCount =0 ; iCount < affectedUsers.Count ; iCount++)
			{
				m_listAffectedUser.Items.Add(new ListViewItem(affectedUsers[iCount].ToString()));
			}
			m_lblAffectedUsers.Text ="Deletion of " + m_strRole +" can not be performed as following users are associated with the " + m_strRole + " you are trying to delete. Please ,dissociate the users from the " + m_strRole + " before deleting the " + m_strRole + " itself.";
			ShowDialog();
		}

		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void UMAffectedUsersForm_Load(object sender, System.EventArgs e)
		{
			// One column exactly as wide as the list control, created on Load.
			m_listAffectedUser.Columns.Add("Affected Users",m_listAffectedUser.Size.Width,HorizontalAlignment.Left);
		}
	}
}
