/*
 * Read-only MDI child window that shows one role's name in a disabled text box and its privileges
 * in a list that allows no selection. The constructor sets caption texts and needs a server
 * handler. ViewDetailsClicked looks the role up by id in the parent main form's role table and
 * fills both controls.
 */
namespace User_Management_Screens
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	//using Hotkey; (that library is not in the build; no type of it is used)
	
	public class UMViewRoleDetailsForm : UMBaseForm
	{
		private String m_strRole = "Role";
		private String m_strRoleManager = "Role Manager";
		private CServerHandler m_objServerHandler;
		private UMMainForm m_parentForm;
		private System.Windows.Forms.Label m_lblRole;
		private System.Windows.Forms.Label m_lblAllPriveleges;
		private System.Windows.Forms.ListBox m_listPrivileges;
		private System.Windows.Forms.TextBox m_txtRole;
		private System.ComponentModel.IContainer components;
		public UMViewRoleDetailsForm(CServerHandler pHCMServer,String strRoleName,String strRoleManagerName)
		{
			// Caption texts must be set before InitializeComponent, which copies them into the
			// role label and group box. Null or empty arguments keep the defaults.
			if(strRoleName!=null && strRoleName!="")
			{
				m_strRole=strRoleName;
			}
			if(strRoleManagerName!=null && strRoleManagerName!="")
			{
				// The manager caption gets two trailing spaces, so "Admin" becomes "Admin  ".
				m_strRoleManager=strRoleManagerName+"  ";
			}
			// A null handler throws before any control is built.
			if (pHCMServer == null) 
			{ 
				throw new System.ArgumentNullException(); 
			}
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			m_objServerHandler=pHCMServer;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblRole = new System.Windows.Forms.Label();
			this.m_lblAllPriveleges = new System.Windows.Forms.Label();
			this.m_txtRole = new System.Windows.Forms.TextBox();
			this.m_listPrivileges = new System.Windows.Forms.ListBox();
			this.m_gpDispRole.SuspendLayout();
			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.Controls.Add(this.m_lblRole);
			this.m_gpDispRole.Controls.Add(this.m_lblAllPriveleges);
			this.m_gpDispRole.Controls.Add(this.m_txtRole);
			this.m_gpDispRole.Controls.Add(this.m_listPrivileges);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Size = new System.Drawing.Size(552, 320);
			this.m_gpDispRole.Text = m_strRoleManager;
			// 
			// panel1
			// 
			this.panel1.Name = "panel1";
			// 
			// m_btnView
			// 
			this.m_btnView.Name = "m_btnView";
			// 
			// m_btnNew
			// 
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
			// 
			// m_btnEdit
			// 
			this.m_btnEdit.Enabled = false;
			this.m_btnEdit.Name = "m_btnEdit";
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Enabled = false;
			this.m_btnDelete.Name = "m_btnDelete";
			// 
			// m_btnSave
			// 
			this.m_btnSave.Name = "m_btnSave";
			// 
			// m_btnClose
			// 
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_lblRole
			// 
			this.m_lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblRole.Location = new System.Drawing.Point(32, 72);
			this.m_lblRole.Name = "m_lblRole";
			this.m_lblRole.Size = new System.Drawing.Size(40, 16);
			this.m_lblRole.TabIndex = 11;
			this.m_lblRole.Text = m_strRole+" :";
			this.m_lblRole.AutoSize=true;
			// 
			// m_lblAllPriveleges
			// 
			this.m_lblAllPriveleges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAllPriveleges.Location = new System.Drawing.Point(32, 112);
			this.m_lblAllPriveleges.Name = "m_lblAllPriveleges";
			this.m_lblAllPriveleges.Size = new System.Drawing.Size(96, 16);
			this.m_lblAllPriveleges.TabIndex = 13;
			this.m_lblAllPriveleges.Text = "All Priviliges :";
			// 
			// m_txtRole
			// 
			this.m_txtRole.Enabled = false;
			this.m_txtRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtRole.Location = new System.Drawing.Point(192, 72);
			this.m_txtRole.Name = "m_txtRole";
			this.m_txtRole.Size = new System.Drawing.Size(216, 20);
			this.m_txtRole.TabIndex = 14;
			this.m_txtRole.Text = "textBox1";
			// 
			// m_listPrivileges
			// 
			this.m_listPrivileges.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.m_listPrivileges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listPrivileges.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_listPrivileges.Location = new System.Drawing.Point(192, 112);
			this.m_listPrivileges.Name = "m_listPrivileges";
			this.m_listPrivileges.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.m_listPrivileges.Size = new System.Drawing.Size(216, 108);
			this.m_listPrivileges.TabIndex = 15;
			// 
			// UMViewRoleDetailsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 419);
			this.Name = "UMViewRoleDetailsForm";
			this.Load += new System.EventHandler(this.UMViewRoleDetailsForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMViewRoleDetailsForm_HelpRequested);
			this.m_gpDispRole.ResumeLayout(false);

		}
		#endregion
		
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			// The close action goes through the MDI parent, so this form must be hosted in a
			// UMMainForm.
			m_parentForm = (UMMainForm)this.MdiParent;
			m_parentForm.m_CloseViewRole_Click(string.Empty);
		}

		private void UMViewRoleDetailsForm_Load(object sender, System.EventArgs e)
		{
			// Hiding these makes the base form's layout view-only.
			this.panel1.Hide();
			this.m_btnSave.Hide();
		}
		public int ViewDetailsClicked(int iRoleId,string Errorstring)
		{
			// Returns -1 for a negative id or any exception in the lookup. Returns 0 on success.
			if(iRoleId<0)
				return -1;

			m_parentForm = (UMMainForm)this.MdiParent;
			try
			{
				CRoleInfo pRoleInfo = new CRoleInfo();
				pRoleInfo=(CRoleInfo)m_parentForm.m_RolesHash[iRoleId];
				m_txtRole.Text=pRoleInfo.stRoleName.bstrEntityName;
				// Clearing first keeps a previously viewed role's privileges from staying in the
				// list.
				m_listPrivileges.Items.Clear();

				for(int iCount=0;iCount<m_parentForm.GetCount(pRoleInfo.arrPrivileges);iCount++)
				{
					m_listPrivileges.Items.Add(pRoleInfo.arrPrivileges[iCount].bstrEntityName);
				}
			}
			catch(Exception ex)
			{
				Errorstring=ex.ToString();
				return -1;
			}

			return 0;
		}
		private void UMViewRoleDetailsForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}

		private void m_btnNew_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
