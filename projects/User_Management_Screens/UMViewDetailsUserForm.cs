/*
 * Shows one user's details read-only, using the user and role tables kept by the UMMainForm that
 * hosts it as an MDI child. The constructor stores the caption names and server handler, then
 * builds the tabs with every text box disabled, and Load hides the base form's panel and Save
 * button. ViewUserDetailsClicked looks the user up by id, fills the login, personal and role
 * fields, then lists the role's privileges followed by the user's own. Both that method and the
 * Close handler cast MdiParent to UMMainForm, so the form must be parented that way before either
 * runs.
 */
namespace User_Management_Screens
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	//using Hotkey; (that library is not in the build; no type of it is used)
	public struct CEntities
	{
		public bool bRead;
		public bool bWrite;
		public bool bRaise;
		public bool bSubscribe;
	}
	public class UMViewDetailsUserForm : UMBaseForm
	{
		/// <summary>
		/// In InitializeComponent, m_strUser feeds the group caption and user tab text, m_strRole
		/// the role tab and label, and m_strPrivilege the privilege label.
		/// </summary>
		private String m_strRole = "Role";
		private String m_strRoleManager = "Role Manager";
		private String m_strUser = "User";
		private String m_strUserManager = "User Manager";
		private String m_strPrivilege = "Privilege";
		/// <summary>
		/// Assigned only after the constructor's null check, so it is non-null once construction
		/// succeeds.
		/// </summary>
		private CServerHandler m_objServerHandler;
		/// <summary>
		/// Re-read from MdiParent on each view and close call rather than kept from construction.
		/// </summary>
		private UMMainForm m_parentForm;
		private System.Windows.Forms.TabControl m_tabNewUser;
		private System.Windows.Forms.TabPage m_tabPageUser;
		private System.Windows.Forms.TextBox m_txtFName;
		private System.Windows.Forms.Label m_lblFName;
		private System.Windows.Forms.Label m_lblLName;
		private System.Windows.Forms.Label m_lblEmailId;
		private System.Windows.Forms.Label m_lblTelephone;
		private System.Windows.Forms.TextBox m_txtLName;
		private System.Windows.Forms.TextBox m_txtEmaiID;
		private System.Windows.Forms.TextBox m_txtTelephone;
		private System.Windows.Forms.TabPage m_tabPageRole;
		private System.Windows.Forms.Label m_lblRole;
		private System.Windows.Forms.Label m_lblPrivilege;
		private System.Collections.ArrayList m_arrPrivilegesOfRole;
		private System.Windows.Forms.TextBox m_txtRole;
		private System.Windows.Forms.ListBox m_listPrivilege;
		private System.Windows.Forms.Label m_lblLogin;
		private System.Windows.Forms.TextBox m_txtLogin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label m_lblAddress1;
		private System.Windows.Forms.TextBox m_txtAddress1;
		private System.Windows.Forms.TextBox m_txtAddress2;
		private System.Windows.Forms.Label m_lblAddress2;
		private System.Windows.Forms.Label m_lblCity;
		private System.Windows.Forms.TextBox m_txtCity;
		private System.Windows.Forms.Label m_lblPin;
		private System.Windows.Forms.TextBox m_txtPin;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage m_tabPageLogin;
		private System.Windows.Forms.TextBox m_txtMobileNo;
		/// <summary>
		/// Written only for a negative id, e.g. -3 gives " Index = -3".
		/// </summary>
		private String m_errMsg;
		private System.Windows.Forms.TextBox m_txtMiddleName;
		

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Null or empty names keep their defaults. Only the role manager name gets two trailing
		/// spaces. They are all set before InitializeComponent, which builds captions from them,
		/// e.g. "View " + m_strUser.
		/// </summary>
		public UMViewDetailsUserForm(CServerHandler pHCMServer,String strRoleName,String strRoleManagerName,String strUser,String strUserManager,String strPrivilege)
		{
			if(strRoleName!=null && strRoleName!="")
			{
				m_strRole=strRoleName;
			}
			if(strRoleManagerName!=null && strRoleManagerName!="")
			{
				m_strRoleManager=strRoleManagerName+"  ";
			}
			if(strUser!=null && strUser!="")
			{
				m_strUser=strUser;
			}
			if(strUserManager!=null && strUserManager!="")
			{
				m_strUserManager=strUserManager;
			}
			if(strPrivilege!=null && strPrivilege!="")
			{
				m_strPrivilege=strPrivilege;
			}
			// This check comes after the names are stored but before InitializeComponent, so a
			// null handler throws before any control is built.
			if (pHCMServer == null) 
			{ 
				throw new System.ArgumentNullException(); 
			}
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			m_objServerHandler=pHCMServer;
			// Created here because ViewUserDetailsClicked clears it on every call.
			m_arrPrivilegesOfRole = new ArrayList();
		}

		/// <summary>
		/// Designer components are released only when disposing is true, while base.Dispose runs in
		/// both cases.
		/// </summary>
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
			this.m_tabNewUser = new System.Windows.Forms.TabControl();
			this.m_tabPageLogin = new System.Windows.Forms.TabPage();
			this.m_lblLogin = new System.Windows.Forms.Label();
			this.m_txtLogin = new System.Windows.Forms.TextBox();
			this.m_tabPageUser = new System.Windows.Forms.TabPage();
			this.m_txtMobileNo = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txtPin = new System.Windows.Forms.TextBox();
			this.m_lblPin = new System.Windows.Forms.Label();
			this.m_txtCity = new System.Windows.Forms.TextBox();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_lblAddress1 = new System.Windows.Forms.Label();
			this.m_txtMiddleName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_txtFName = new System.Windows.Forms.TextBox();
			this.m_lblFName = new System.Windows.Forms.Label();
			this.m_lblLName = new System.Windows.Forms.Label();
			this.m_lblEmailId = new System.Windows.Forms.Label();
			this.m_lblTelephone = new System.Windows.Forms.Label();
			this.m_txtLName = new System.Windows.Forms.TextBox();
			this.m_txtEmaiID = new System.Windows.Forms.TextBox();
			this.m_txtTelephone = new System.Windows.Forms.TextBox();
			this.m_txtAddress1 = new System.Windows.Forms.TextBox();
			this.m_txtAddress2 = new System.Windows.Forms.TextBox();
			this.m_lblAddress2 = new System.Windows.Forms.Label();
			this.m_tabPageRole = new System.Windows.Forms.TabPage();
			this.m_listPrivilege = new System.Windows.Forms.ListBox();
			this.m_txtRole = new System.Windows.Forms.TextBox();
			this.m_lblRole = new System.Windows.Forms.Label();
			this.m_lblPrivilege = new System.Windows.Forms.Label();
			this.m_gpDispRole.SuspendLayout();
			this.m_tabNewUser.SuspendLayout();
			this.m_tabPageLogin.SuspendLayout();
			this.m_tabPageUser.SuspendLayout();
			this.m_tabPageRole.SuspendLayout();
			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.Controls.Add(this.m_tabNewUser);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Text = "View "+m_strUser;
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
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click_1);
			// 
			// m_tabNewUser
			// 
			this.m_tabNewUser.Controls.Add(this.m_tabPageLogin);
			this.m_tabNewUser.Controls.Add(this.m_tabPageUser);
			this.m_tabNewUser.Controls.Add(this.m_tabPageRole);
			this.m_tabNewUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabNewUser.Location = new System.Drawing.Point(8, 23);
			this.m_tabNewUser.Name = "m_tabNewUser";
			this.m_tabNewUser.SelectedIndex = 0;
			this.m_tabNewUser.Size = new System.Drawing.Size(528, 305);
			this.m_tabNewUser.TabIndex = 3;
			// 
			// m_tabPageLogin
			// 
			this.m_tabPageLogin.Controls.Add(this.m_lblLogin);
			this.m_tabPageLogin.Controls.Add(this.m_txtLogin);
			this.m_tabPageLogin.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageLogin.Name = "m_tabPageLogin";
			this.m_tabPageLogin.Size = new System.Drawing.Size(520, 279);
			this.m_tabPageLogin.TabIndex = 2;
			this.m_tabPageLogin.Text = "Login Information";
			// 
			// m_lblLogin
			// 
			this.m_lblLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblLogin.Location = new System.Drawing.Point(24, 32);
			this.m_lblLogin.Name = "m_lblLogin";
			this.m_lblLogin.Size = new System.Drawing.Size(72, 16);
			this.m_lblLogin.TabIndex = 15;
			this.m_lblLogin.Text = "Login Name :";
			// 
			// m_txtLogin
			// 
			this.m_txtLogin.Enabled = false;
			this.m_txtLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtLogin.Location = new System.Drawing.Point(128, 32);
			this.m_txtLogin.Name = "m_txtLogin";
			this.m_txtLogin.Size = new System.Drawing.Size(160, 20);
			this.m_txtLogin.TabIndex = 16;
			this.m_txtLogin.Text = "";
			// 
			// m_tabPageUser
			// 
			this.m_tabPageUser.Controls.Add(this.m_txtMobileNo);
			this.m_tabPageUser.Controls.Add(this.label2);
			this.m_tabPageUser.Controls.Add(this.m_txtPin);
			this.m_tabPageUser.Controls.Add(this.m_lblPin);
			this.m_tabPageUser.Controls.Add(this.m_txtCity);
			this.m_tabPageUser.Controls.Add(this.m_lblCity);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress1);
			this.m_tabPageUser.Controls.Add(this.m_txtMiddleName);
			this.m_tabPageUser.Controls.Add(this.label1);
			this.m_tabPageUser.Controls.Add(this.m_txtFName);
			this.m_tabPageUser.Controls.Add(this.m_lblFName);
			this.m_tabPageUser.Controls.Add(this.m_lblLName);
			this.m_tabPageUser.Controls.Add(this.m_lblEmailId);
			this.m_tabPageUser.Controls.Add(this.m_lblTelephone);
			this.m_tabPageUser.Controls.Add(this.m_txtLName);
			this.m_tabPageUser.Controls.Add(this.m_txtEmaiID);
			this.m_tabPageUser.Controls.Add(this.m_txtTelephone);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress1);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress2);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress2);
			this.m_tabPageUser.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageUser.Name = "m_tabPageUser";
			this.m_tabPageUser.Size = new System.Drawing.Size(520, 279);
			this.m_tabPageUser.TabIndex = 0;
			this.m_tabPageUser.Text = m_strUser+" Information";
			// 
			// m_txtMobileNo
			// 
			this.m_txtMobileNo.Enabled = false;
			this.m_txtMobileNo.Location = new System.Drawing.Point(376, 184);
			this.m_txtMobileNo.Name = "m_txtMobileNo";
			this.m_txtMobileNo.Size = new System.Drawing.Size(128, 20);
			this.m_txtMobileNo.TabIndex = 17;
			this.m_txtMobileNo.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(296, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "Mobile Phone:";
			// 
			// m_txtPin
			// 
			this.m_txtPin.Enabled = false;
			this.m_txtPin.Location = new System.Drawing.Point(376, 152);
			this.m_txtPin.Name = "m_txtPin";
			this.m_txtPin.Size = new System.Drawing.Size(128, 20);
			this.m_txtPin.TabIndex = 15;
			this.m_txtPin.Text = "";
			// 
			// m_lblPin
			// 
			this.m_lblPin.Location = new System.Drawing.Point(296, 152);
			this.m_lblPin.Name = "m_lblPin";
			this.m_lblPin.Size = new System.Drawing.Size(64, 16);
			this.m_lblPin.TabIndex = 14;
			this.m_lblPin.Text = "PinCode:";
			// 
			// m_txtCity
			// 
			this.m_txtCity.Enabled = false;
			this.m_txtCity.Location = new System.Drawing.Point(128, 152);
			this.m_txtCity.Name = "m_txtCity";
			this.m_txtCity.Size = new System.Drawing.Size(128, 20);
			this.m_txtCity.TabIndex = 13;
			this.m_txtCity.Text = "";
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(24, 152);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.Size = new System.Drawing.Size(64, 16);
			this.m_lblCity.TabIndex = 11;
			this.m_lblCity.Text = "City:";
			// 
			// m_lblAddress1
			// 
			this.m_lblAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress1.Location = new System.Drawing.Point(24, 88);
			this.m_lblAddress1.Name = "m_lblAddress1";
			this.m_lblAddress1.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress1.TabIndex = 10;
			this.m_lblAddress1.Text = "Mailing Address 1:";
			// 
			// m_txtMiddleName
			// 
			this.m_txtMiddleName.Enabled = false;
			this.m_txtMiddleName.Location = new System.Drawing.Point(376, 24);
			this.m_txtMiddleName.Name = "m_txtMiddleName";
			this.m_txtMiddleName.Size = new System.Drawing.Size(128, 20);
			this.m_txtMiddleName.TabIndex = 9;
			this.m_txtMiddleName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(288, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 8;
			this.label1.Text = "Middle Name :";
			// 
			// m_txtFName
			// 
			this.m_txtFName.Enabled = false;
			this.m_txtFName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtFName.Location = new System.Drawing.Point(128, 24);
			this.m_txtFName.Name = "m_txtFName";
			this.m_txtFName.Size = new System.Drawing.Size(128, 20);
			this.m_txtFName.TabIndex = 3;
			this.m_txtFName.Text = "";
			// 
			// m_lblFName
			// 
			this.m_lblFName.Enabled = false;
			this.m_lblFName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblFName.Location = new System.Drawing.Point(24, 24);
			this.m_lblFName.Name = "m_lblFName";
			this.m_lblFName.Size = new System.Drawing.Size(72, 16);
			this.m_lblFName.TabIndex = 0;
			this.m_lblFName.Text = "First Name :";
			// 
			// m_lblLName
			// 
			this.m_lblLName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblLName.Location = new System.Drawing.Point(24, 56);
			this.m_lblLName.Name = "m_lblLName";
			this.m_lblLName.Size = new System.Drawing.Size(72, 16);
			this.m_lblLName.TabIndex = 0;
			this.m_lblLName.Text = "Last Name :";
			// 
			// m_lblEmailId
			// 
			this.m_lblEmailId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEmailId.Location = new System.Drawing.Point(24, 216);
			this.m_lblEmailId.Name = "m_lblEmailId";
			this.m_lblEmailId.Size = new System.Drawing.Size(64, 16);
			this.m_lblEmailId.TabIndex = 0;
			this.m_lblEmailId.Text = "Email ID :";
			// 
			// m_lblTelephone
			// 
			this.m_lblTelephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblTelephone.Location = new System.Drawing.Point(24, 184);
			this.m_lblTelephone.Name = "m_lblTelephone";
			this.m_lblTelephone.Size = new System.Drawing.Size(64, 16);
			this.m_lblTelephone.TabIndex = 0;
			this.m_lblTelephone.Text = "Telephone :";
			// 
			// m_txtLName
			// 
			this.m_txtLName.Enabled = false;
			this.m_txtLName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtLName.Location = new System.Drawing.Point(128, 56);
			this.m_txtLName.Name = "m_txtLName";
			this.m_txtLName.Size = new System.Drawing.Size(128, 20);
			this.m_txtLName.TabIndex = 4;
			this.m_txtLName.Text = "";
			// 
			// m_txtEmaiID
			// 
			this.m_txtEmaiID.Enabled = false;
			this.m_txtEmaiID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEmaiID.Location = new System.Drawing.Point(128, 216);
			this.m_txtEmaiID.Name = "m_txtEmaiID";
			this.m_txtEmaiID.Size = new System.Drawing.Size(128, 20);
			this.m_txtEmaiID.TabIndex = 6;
			this.m_txtEmaiID.Text = "";
			// 
			// m_txtTelephone
			// 
			this.m_txtTelephone.Enabled = false;
			this.m_txtTelephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtTelephone.Location = new System.Drawing.Point(128, 184);
			this.m_txtTelephone.Name = "m_txtTelephone";
			this.m_txtTelephone.Size = new System.Drawing.Size(128, 20);
			this.m_txtTelephone.TabIndex = 7;
			this.m_txtTelephone.Text = "";
			// 
			// m_txtAddress1
			// 
			this.m_txtAddress1.Enabled = false;
			this.m_txtAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress1.Location = new System.Drawing.Point(128, 88);
			this.m_txtAddress1.Name = "m_txtAddress1";
			this.m_txtAddress1.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress1.TabIndex = 5;
			this.m_txtAddress1.Text = "";
			// 
			// m_txtAddress2
			// 
			this.m_txtAddress2.Enabled = false;
			this.m_txtAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress2.Location = new System.Drawing.Point(128, 120);
			this.m_txtAddress2.Name = "m_txtAddress2";
			this.m_txtAddress2.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress2.TabIndex = 5;
			this.m_txtAddress2.Text = "";
			// 
			// m_lblAddress2
			// 
			this.m_lblAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress2.Location = new System.Drawing.Point(24, 120);
			this.m_lblAddress2.Name = "m_lblAddress2";
			this.m_lblAddress2.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress2.TabIndex = 10;
			this.m_lblAddress2.Text = "Mailing Address 2:";
			// 
			// m_tabPageRole
			// 
			this.m_tabPageRole.Controls.Add(this.m_listPrivilege);
			this.m_tabPageRole.Controls.Add(this.m_txtRole);
			this.m_tabPageRole.Controls.Add(this.m_lblRole);
			this.m_tabPageRole.Controls.Add(this.m_lblPrivilege);
			this.m_tabPageRole.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageRole.Name = "m_tabPageRole";
			this.m_tabPageRole.Size = new System.Drawing.Size(520, 279);
			this.m_tabPageRole.TabIndex = 1;
			this.m_tabPageRole.Text = m_strRole+" Information";
			this.m_tabPageRole.Visible = false;
			// 
			// m_listPrivilege
			// 
			this.m_listPrivilege.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.m_listPrivilege.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_listPrivilege.Location = new System.Drawing.Point(128, 72);
			this.m_listPrivilege.Name = "m_listPrivilege";
			this.m_listPrivilege.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.m_listPrivilege.Size = new System.Drawing.Size(232, 69);
			this.m_listPrivilege.TabIndex = 14;
			// 
			// m_txtRole
			// 
			this.m_txtRole.Enabled = false;
			this.m_txtRole.Location = new System.Drawing.Point(128, 32);
			this.m_txtRole.Name = "m_txtRole";
			this.m_txtRole.Size = new System.Drawing.Size(232, 20);
			this.m_txtRole.TabIndex = 13;
			this.m_txtRole.Text = "textBox1";
			// 
			// m_lblRole
			// 
			this.m_lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblRole.Location = new System.Drawing.Point(24, 32);
			this.m_lblRole.Name = "m_lblRole";
			this.m_lblRole.Size = new System.Drawing.Size(40, 16);
			this.m_lblRole.TabIndex = 0;
			this.m_lblRole.Text = m_strRole+" :";
			this.m_lblRole.AutoSize=true;			
			// 
			// m_lblPrivilege
			// 
			this.m_lblPrivilege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblPrivilege.Location = new System.Drawing.Point(24, 72);
			this.m_lblPrivilege.Name = "m_lblPrivilege";
			this.m_lblPrivilege.Size = new System.Drawing.Size(64, 16);
			this.m_lblPrivilege.TabIndex = 0;
			this.m_lblPrivilege.Text = m_strPrivilege+" :";
			// 
			// UMViewDetailsUserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 419);
			this.Name = "UMViewDetailsUserForm";
			this.Load += new System.EventHandler(this.UMViewDetailsUserForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMViewDetailsUserForm_HelpRequested);
			this.m_gpDispRole.ResumeLayout(false);
			this.m_tabNewUser.ResumeLayout(false);
			this.m_tabPageLogin.ResumeLayout(false);
			this.m_tabPageUser.ResumeLayout(false);
			this.m_tabPageRole.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hides the panel and Save button because this screen only displays data.
		/// </summary>
		private void UMViewDetailsUserForm_Load(object sender, System.EventArgs e)
		{
			this.panel1.Hide();
			this.m_btnSave.Hide();
		}

		private void m_btnClose_Click_1(object sender, System.EventArgs e)
		{
			// Needs a UMMainForm as MdiParent, as in the role screen.
			m_parentForm = (UMMainForm)this.MdiParent;
			// An empty string is passed to the parent's close handler.
			m_parentForm.m_CloseViewUser_Click(string.Empty);			
		}
		/// <summary>
		/// Returns -1 and records the index in m_errMsg for a negative id, otherwise 0. With no
		/// try/catch here, any failure reading the user reaches the caller as an exception.
		/// </summary>
		public int ViewUserDetailsClicked(int iUserId,string ErrorString)
		{
			// Zero is accepted, and a rejected id returns before any control is touched, so the
			// previous user's details stay on screen.
			if(iUserId<0)
			{
				m_errMsg=" Index = "+iUserId.ToString();
				return -1;
			}
			m_parentForm = (UMMainForm)this.MdiParent;
			// Each view starts on the Login Information tab.
			this.m_tabNewUser.SelectedTab=this.m_tabPageLogin;
			

			CUserInfo userInfo = new CUserInfo();
			// The CUserInfo made on the line above is replaced at once. If the lookup yields null,
			// the field reads below throw.
			userInfo = (CUserInfo)m_parentForm.m_UsersHash[iUserId];
			m_txtLogin.Text=userInfo.m_stUserInfo.bstrLoginName;
			m_txtFName.Text=userInfo.m_stUserInfo.bstrFirstName;
			m_txtLName.Text=userInfo.m_stUserInfo.bstrLastName;
			m_txtAddress1.Text=userInfo.m_stUserInfo.bstrAddress1;
			m_txtAddress2.Text=userInfo.m_stUserInfo.bstrAddress2;
			m_txtEmaiID.Text=userInfo.m_stUserInfo.bstrEmailId;
			m_txtTelephone.Text=userInfo.m_stUserInfo.bstrPhoneNo;
			m_txtMobileNo.Text = userInfo.m_stUserInfo.bstrMobileNo;
			m_txtCity.Text= userInfo.m_stUserInfo.bstrCity;
			m_txtPin.Text= userInfo.m_stUserInfo.bstrZipCode;
			m_txtMiddleName.Text= userInfo.m_stUserInfo.bstrMiddleName;
			// Only the first role entry is shown, so the user needs at least one.
			m_txtRole.Text=userInfo.m_stRoleID[0].bstrEntityName;

			// Both are cleared so showing another user does not append to the last one's lists.
			m_listPrivilege.Items.Clear();
			m_arrPrivilegesOfRole.Clear();
			CRoleInfo pRoleInfo = new CRoleInfo();
			// Convert.ToInt32 throws OverflowException if the id is above int.MaxValue.
			uint iRoleId = userInfo.m_stRoleID[0].iEntityId;
			// If the role is not found, pRoleInfo stays the new empty CRoleInfo and its privileges
			// are listed.
			if(m_parentForm.m_RolesHash[Convert.ToInt32(iRoleId)]!=null)
            {
				// The key is the same converted role id used in the null test above.
				pRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[Convert.ToInt32(iRoleId)];
			}
			// Role privileges come first, then the user's own, with no de-duplication. If the role
			// grants A,B and the user B,C, the list is A,B,B,C.
			for(int iC=0;iC<m_parentForm.GetCount(pRoleInfo.arrPrivileges);iC++)
				{
				m_listPrivilege.Items.Add(pRoleInfo.arrPrivileges[iC].bstrEntityName);
			}

			for(int iC=0;iC<m_parentForm.GetCount(userInfo.m_Privileges);iC++)
			{
				m_listPrivilege.Items.Add(userInfo.m_Privileges[iC].bstrEntityName);
			}
			// Also returns 0 when the role lookup failed and only the empty role's entries plus
			// the user's own were listed.
			return 0;
		}
		/// <summary>
		/// The body is empty, so a help request on this form triggers no action here.
		/// </summary>
		private void UMViewDetailsUserForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}
	}
}
