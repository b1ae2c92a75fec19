/*
 * Edits one existing user in a form that must run as an MDI child of UMMainForm. EditUser copies
 * the user's record from the parent's users hash into the text boxes. It then fills the role combo
 * and privilege list from the parent's roles and privileges hashes and selects the user's role,
 * which sets the privilege check states. Save validates the password and name boxes and writes
 * every box back into the user's record. It then calls the server handler to update the user, drop
 * the old role and privileges, add the selected role and add checked privileges that role lacks,
 * and reports the outcome to the parent through m_SaveUserEdit_Click. Each text box caps its
 * trimmed text at 75 characters, except while the mouse is over Close, and a Reset Password tick
 * swaps the typed password for a random 16-character one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
//using usermanagement; (that library is not in the build; no type of it is used)

namespace User_Management_Screens 
{	
	/// <summary>
	/// Summary description for UMEditUserForm.
	/// </summary>
	public class UMEditUserForm : UMBaseForm
	{
		/// <summary>
		/// The owning MDI parent, read again from MdiParent in EditUser, Load, Close and the role
		/// handler; its hashes supply every user, role and privilege this form shows.
		/// </summary>
		private UMMainForm				m_parentForm;

		/// <summary>
		/// True only while the mouse is over the Close button.
		/// </summary>
		private bool					m_blnCancelClicked;

		/// <summary>
		/// Server handler given to the constructor; every server update in Save goes through it.
		/// </summary>
		private CServerHandler			m_objServerHandler;

		/// <summary>
		/// Key of the edited user in the parent's users hash, set by EditUser so that Save and both
		/// list handlers fetch the same record.
		/// </summary>
		private int						m_EditingId;
		
		/// <summary>
		/// Parallel to m_combRole.Items and holds the id and name of each role.
		/// </summary>
		private ArrayList				m_arrRoleId;

		private ArrayList				m_arrPrivilegesOfRole;

		/// <summary>
		/// The stored password as loaded in EditUser. It is written back when the new password is
		/// left blank.
		/// </summary>
		private string					m_oldPassword;

		/// <summary>
		/// The role name as loaded in EditUser. Save compares it with the selected role to report a
		/// role change.
		/// </summary>
		private string					m_oldRole;

		/// <summary>
		/// Error text handed to the parent by Save; Save clears it at the start, and the catch
		/// blocks fill it with the exception message.
		/// </summary>
		private string					m_errMsg;
		/// <summary>
		/// Source of the last caught exception, written only in the catch blocks.
		/// </summary>
		private string					m_errSource;
		private string					m_errstrackTrace;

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
		private System.Windows.Forms.CheckedListBox m_listPreviliges;
		private System.Windows.Forms.Label m_lblRole;
		private System.Windows.Forms.Label m_lblPrivilege;
		private System.Windows.Forms.ComboBox m_combRole;
		private System.Windows.Forms.Label m_lblLoginName;
		private System.Windows.Forms.TextBox m_txtLoginName;
		private System.Windows.Forms.Label m_lblOldPAssword;
		private System.Windows.Forms.TextBox m_txtOldPassword;
		private System.Windows.Forms.Label m_lblNewPassword;
		private System.Windows.Forms.TextBox m_txtNewPassword;
		private System.Windows.Forms.Label m_lblConfirmPassword;
		private System.Windows.Forms.TextBox m_txtConfirmPassword;
		private System.Windows.Forms.Label m_lblMiddleName;
		private System.Windows.Forms.TextBox m_txtMiddleName;
		private System.Windows.Forms.Label m_lblAddress1;
		private System.Windows.Forms.TextBox m_txtAddress1;
		private System.Windows.Forms.Label m_lblAddress2;
		private System.Windows.Forms.TextBox m_txtAddress2;
		private System.Windows.Forms.Label m_lblCity;
		private System.Windows.Forms.TextBox m_txtCity;
		private System.Windows.Forms.Label m_lblPin;
		private System.Windows.Forms.TextBox m_txtPin;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage m_tabPageLogin;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_txtMobileNo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelStar;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox m_chkResetPassword;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.NumericUpDown m_nudAutoLogOffTimer;
		private System.Windows.Forms.Label label23;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Display names used in captions and message titles; the constructor replaces each one
		/// whose argument is non-empty.
		/// </summary>
		private string		m_strRole = "Role";
		private string		m_strRoleManager = "Role Manager";
		private string		m_strUser = "User";
		private string		m_strUserManager = "User Manager";
		private string		m_strPrivilege = "Privilege";
		/// <summary>
		/// Upper limit on trimmed text length for every validated box. It is also the MaxLength of
		/// the password boxes.
		/// </summary>
		private static readonly int		MAX_STRING = 75;
		/// <summary>
		/// Minimum length of a typed new password. The reset password is twice this length.
		/// </summary>
		private static readonly int		MIN_STRING = 8;

		/// <summary>
		/// Builds the form with caller-chosen display names but loads no user, so EditUser must be
		/// called before the form is used.
		/// </summary>
		public UMEditUserForm(CServerHandler pHCMServer, string strRoleName, string strRoleManagerName, string strUser, string strUserManager, string strPrivilege)
		{
			// A null or empty name keeps the default text. These fields must be set before
			// InitializeComponent, which builds captions from m_strUser and m_strRole.
			if( strRoleName != null && strRoleName != "" )
			{
				m_strRole = strRoleName;
			}
			if( strRoleManagerName != null && strRoleManagerName != "" )
			{
				// The role manager name gets two trailing spaces appended.
				m_strRoleManager = strRoleManagerName + "  ";
			}
			if( strUser != null && strUser != "" )
			{
				m_strUser = strUser ;
			}
			if( strUserManager != null && strUserManager != "" )
			{
				m_strUserManager = strUserManager ;
			}
			if( strPrivilege != null && strPrivilege != "" )
			{
				m_strPrivilege = strPrivilege ;
			}
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The null check runs only after the controls are built, so the controls already exist
			// when it throws.
			if (pHCMServer == null)
			{
				throw new ArgumentNullException();
			}
			m_objServerHandler = pHCMServer;

			// Both lists start empty; EditUser clears and refills the role list on every call.
			m_arrRoleId = new ArrayList();
			m_arrPrivilegesOfRole = new ArrayList();

			// Stays empty until EditUser loads the stored password.
			m_oldPassword = String.Empty;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose frees the designer's component container; the base class
			// dispose runs in both cases.
			if( disposing )
			{
				if(components != null)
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
			this.m_tabNewUser = new System.Windows.Forms.TabControl();
			this.m_tabPageLogin = new System.Windows.Forms.TabPage();
			this.label17 = new System.Windows.Forms.Label();
			this.m_chkResetPassword = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelStar = new System.Windows.Forms.Label();
			this.m_txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.m_lblConfirmPassword = new System.Windows.Forms.Label();
			this.m_txtNewPassword = new System.Windows.Forms.TextBox();
			this.m_lblNewPassword = new System.Windows.Forms.Label();
			this.m_txtOldPassword = new System.Windows.Forms.TextBox();
			this.m_lblOldPAssword = new System.Windows.Forms.Label();
			this.m_txtLoginName = new System.Windows.Forms.TextBox();
			this.m_lblLoginName = new System.Windows.Forms.Label();
			this.m_tabPageUser = new System.Windows.Forms.TabPage();
			this.label11 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_txtMobileNo = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txtPin = new System.Windows.Forms.TextBox();
			this.m_lblPin = new System.Windows.Forms.Label();
			this.m_txtCity = new System.Windows.Forms.TextBox();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_txtAddress2 = new System.Windows.Forms.TextBox();
			this.m_lblAddress2 = new System.Windows.Forms.Label();
			this.m_txtAddress1 = new System.Windows.Forms.TextBox();
			this.m_lblAddress1 = new System.Windows.Forms.Label();
			this.m_txtMiddleName = new System.Windows.Forms.TextBox();
			this.m_lblMiddleName = new System.Windows.Forms.Label();
			this.m_txtFName = new System.Windows.Forms.TextBox();
			this.m_lblFName = new System.Windows.Forms.Label();
			this.m_lblLName = new System.Windows.Forms.Label();
			this.m_lblEmailId = new System.Windows.Forms.Label();
			this.m_lblTelephone = new System.Windows.Forms.Label();
			this.m_txtLName = new System.Windows.Forms.TextBox();
			this.m_txtEmaiID = new System.Windows.Forms.TextBox();
			this.m_txtTelephone = new System.Windows.Forms.TextBox();
			this.m_tabPageRole = new System.Windows.Forms.TabPage();
			this.m_nudAutoLogOffTimer = new System.Windows.Forms.NumericUpDown();
			this.label23 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_listPreviliges = new System.Windows.Forms.CheckedListBox();
			this.m_lblRole = new System.Windows.Forms.Label();
			this.m_lblPrivilege = new System.Windows.Forms.Label();
			this.m_combRole = new System.Windows.Forms.ComboBox();

			this.m_gpDispRole.SuspendLayout();
			this.m_tabNewUser.SuspendLayout();
			this.m_tabPageLogin.SuspendLayout();
			this.m_tabPageUser.SuspendLayout();
			this.m_tabPageRole.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudAutoLogOffTimer)).BeginInit();

			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.Controls.Add(this.m_tabNewUser);

			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Text = "Edit " + m_strUser ;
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
			this.m_btnEdit.Name = "m_btnEdit";
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Name = "m_btnDelete";
			// 
			// m_btnSave
			// 
			this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.TabIndex = 18;
			// 
			// m_btnClose
			// 
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.MouseEnter += new System.EventHandler(this.m_btnClose_MouseEnter);
			this.m_btnClose.MouseLeave += new System.EventHandler(this.m_btnClose_MouseLeave);

			// 
			// m_tabNewUser
			// 
			this.m_tabNewUser.Controls.Add(this.m_tabPageLogin);
			this.m_tabNewUser.Controls.Add(this.m_tabPageUser);
			this.m_tabNewUser.Controls.Add(this.m_tabPageRole);
			this.m_tabNewUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabNewUser.Location = new System.Drawing.Point(8, 24);
			this.m_tabNewUser.Name = "m_tabNewUser";
			this.m_tabNewUser.SelectedIndex = 0;
			this.m_tabNewUser.Size = new System.Drawing.Size(528, 304);
			this.m_tabNewUser.TabIndex = 0;
			// 
			// m_tabPageLogin
			// 
			this.m_tabPageLogin.Controls.Add(this.label17);
			this.m_tabPageLogin.Controls.Add(this.m_chkResetPassword);
			this.m_tabPageLogin.Controls.Add(this.label3);
			this.m_tabPageLogin.Controls.Add(this.labelStar);
			this.m_tabPageLogin.Controls.Add(this.m_txtConfirmPassword);
			this.m_tabPageLogin.Controls.Add(this.m_lblConfirmPassword);
			this.m_tabPageLogin.Controls.Add(this.m_txtNewPassword);
			this.m_tabPageLogin.Controls.Add(this.m_lblNewPassword);
			this.m_tabPageLogin.Controls.Add(this.m_txtOldPassword);
			this.m_tabPageLogin.Controls.Add(this.m_lblOldPAssword);
			this.m_tabPageLogin.Controls.Add(this.m_txtLoginName);
			this.m_tabPageLogin.Controls.Add(this.m_lblLoginName);
			this.m_tabPageLogin.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageLogin.Name = "m_tabPageLogin";
			this.m_tabPageLogin.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageLogin.TabIndex = 2;
			this.m_tabPageLogin.Text = "Login Information";
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label17.Location = new System.Drawing.Point(288, 32);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(8, 8);
			this.label17.TabIndex = 26;
			this.label17.Text = "* ";
			// 
			// m_chkResetPassword
			// 
			this.m_chkResetPassword.Location = new System.Drawing.Point(128, 152);
			this.m_chkResetPassword.Name = "m_chkResetPassword";
			this.m_chkResetPassword.Size = new System.Drawing.Size(168, 16);
			this.m_chkResetPassword.TabIndex = 25;
			this.m_chkResetPassword.Text = "Reset Password";
			this.m_chkResetPassword.CheckedChanged += new System.EventHandler(this.m_chkResetPassword_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 256);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 24;
			this.label3.Text = " Mandatory  field";
			// 
			// labelStar
			// 
			this.labelStar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelStar.Location = new System.Drawing.Point(8, 256);
			this.labelStar.Name = "labelStar";
			this.labelStar.Size = new System.Drawing.Size(8, 8);
			this.labelStar.TabIndex = 23;
			this.labelStar.Text = "* ";
			// 
			// m_txtConfirmPassword
			// 
			this.m_txtConfirmPassword.Location = new System.Drawing.Point(128, 112);
			this.m_txtConfirmPassword.Name = "m_txtConfirmPassword";
			this.m_txtConfirmPassword.PasswordChar = '*';
			this.m_txtConfirmPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtConfirmPassword.TabIndex = 4;
			this.m_txtConfirmPassword.Text = "";
			this.m_txtConfirmPassword.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtConfirmPassword_Validating);
			this.m_txtConfirmPassword.MaxLength = MAX_STRING;
			// 
			// m_lblConfirmPassword
			// 
			this.m_lblConfirmPassword.Location = new System.Drawing.Point(24, 112);
			this.m_lblConfirmPassword.Name = "m_lblConfirmPassword";
			this.m_lblConfirmPassword.Size = new System.Drawing.Size(72, 32);
			this.m_lblConfirmPassword.TabIndex = 17;
			this.m_lblConfirmPassword.Text = "Confirm New Password :";
			// 
			// m_txtNewPassword
			// 
			this.m_txtNewPassword.Location = new System.Drawing.Point(128, 72);
			this.m_txtNewPassword.Name = "m_txtNewPassword";
			this.m_txtNewPassword.PasswordChar = '*';
			this.m_txtNewPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtNewPassword.TabIndex = 3;
			this.m_txtNewPassword.Text = "";
			this.m_txtNewPassword.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtNewPassword_Validating);
			this.m_txtNewPassword.MaxLength = MAX_STRING;
			// 
			// m_lblNewPassword
			// 
			this.m_lblNewPassword.Location = new System.Drawing.Point(24, 72);
			this.m_lblNewPassword.Name = "m_lblNewPassword";
			this.m_lblNewPassword.Size = new System.Drawing.Size(88, 16);
			this.m_lblNewPassword.TabIndex = 15;
			this.m_lblNewPassword.Text = "New Password :";
			// 
			// m_txtOldPassword
			// 
			this.m_txtOldPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtOldPassword.Location = new System.Drawing.Point(128, 72);
			this.m_txtOldPassword.Name = "m_txtOldPassword";
			this.m_txtOldPassword.PasswordChar = '*';
			this.m_txtOldPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtOldPassword.TabIndex = 2;
			this.m_txtOldPassword.Text = "";
			this.m_txtOldPassword.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtOldPassword_Validating);
			this.m_txtOldPassword.MaxLength = MAX_STRING;
			// 
			// m_lblOldPAssword
			// 
			this.m_lblOldPAssword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblOldPAssword.Location = new System.Drawing.Point(24, 72);
			this.m_lblOldPAssword.Name = "m_lblOldPAssword";
			this.m_lblOldPAssword.Size = new System.Drawing.Size(88, 16);
			this.m_lblOldPAssword.TabIndex = 13;
			this.m_lblOldPAssword.Text = "Old Password :";
			// 
			// m_txtLoginName
			// 
			this.m_txtLoginName.CausesValidation = false;
			this.m_txtLoginName.Enabled = false;
			this.m_txtLoginName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtLoginName.Location = new System.Drawing.Point(128, 32);
			this.m_txtLoginName.Name = "m_txtLoginName";
			this.m_txtLoginName.Size = new System.Drawing.Size(160, 20);
			this.m_txtLoginName.TabIndex = 1;
			this.m_txtLoginName.Text = "";
			// 
			// m_lblLoginName
			// 
			this.m_lblLoginName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblLoginName.Location = new System.Drawing.Point(24, 32);
			this.m_lblLoginName.Name = "m_lblLoginName";
			this.m_lblLoginName.Size = new System.Drawing.Size(72, 16);
			this.m_lblLoginName.TabIndex = 11;
			this.m_lblLoginName.Text = "Login Name :";
			// 
			// m_tabPageUser
			// 
			this.m_tabPageUser.Controls.Add(this.label11);
			this.m_tabPageUser.Controls.Add(this.label5);
			this.m_tabPageUser.Controls.Add(this.label6);
			this.m_tabPageUser.Controls.Add(this.label4);
			this.m_tabPageUser.Controls.Add(this.m_txtMobileNo);
			this.m_tabPageUser.Controls.Add(this.label2);
			this.m_tabPageUser.Controls.Add(this.m_txtPin);
			this.m_tabPageUser.Controls.Add(this.m_lblPin);
			this.m_tabPageUser.Controls.Add(this.m_txtCity);
			this.m_tabPageUser.Controls.Add(this.m_lblCity);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress2);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress2);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress1);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress1);
			this.m_tabPageUser.Controls.Add(this.m_txtMiddleName);
			this.m_tabPageUser.Controls.Add(this.m_lblMiddleName);
			this.m_tabPageUser.Controls.Add(this.m_txtFName);
			this.m_tabPageUser.Controls.Add(this.m_lblFName);
			this.m_tabPageUser.Controls.Add(this.m_lblLName);
			this.m_tabPageUser.Controls.Add(this.m_lblEmailId);
			this.m_tabPageUser.Controls.Add(this.m_lblTelephone);
			this.m_tabPageUser.Controls.Add(this.m_txtLName);
			this.m_tabPageUser.Controls.Add(this.m_txtEmaiID);
			this.m_tabPageUser.Controls.Add(this.m_txtTelephone);
			this.m_tabPageUser.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageUser.Name = "m_tabPageUser";
			this.m_tabPageUser.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageUser.TabIndex = 0;
			this.m_tabPageUser.Text = m_strUser + " Information";
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(256, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(8, 8);
			this.label11.TabIndex = 27;
			this.label11.Text = "*";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(16, 256);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 24;
			this.label5.Text = " Mandatory  field";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 256);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(8, 8);
			this.label6.TabIndex = 23;
			this.label6.Text = "* ";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(256, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(8, 8);
			this.label4.TabIndex = 21;
			this.label4.Text = "*";
			// 
			// m_txtMobileNo
			// 
			this.m_txtMobileNo.Location = new System.Drawing.Point(376, 184);
			this.m_txtMobileNo.Name = "m_txtMobileNo";
			this.m_txtMobileNo.Size = new System.Drawing.Size(128, 20);
			this.m_txtMobileNo.TabIndex = 13;
			this.m_txtMobileNo.Text = "";
			this.m_txtMobileNo.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtMobileNo_Validating);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(296, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "Mobile Phone:";
			// 
			// m_txtPin
			// 
			this.m_txtPin.Location = new System.Drawing.Point(376, 152);
			this.m_txtPin.Name = "m_txtPin";
			this.m_txtPin.Size = new System.Drawing.Size(128, 20);
			this.m_txtPin.TabIndex = 11;
			this.m_txtPin.Text = "";
			this.m_txtPin.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtPin_Validating);
			// 
			// m_lblPin
			// 
			this.m_lblPin.Location = new System.Drawing.Point(296, 152);
			this.m_lblPin.Name = "m_lblPin";
			this.m_lblPin.Size = new System.Drawing.Size(64, 16);
			this.m_lblPin.TabIndex = 17;
			this.m_lblPin.Text = "PinCode:";
			// 
			// m_txtCity
			// 
			this.m_txtCity.Location = new System.Drawing.Point(128, 152);
			this.m_txtCity.Name = "m_txtCity";
			this.m_txtCity.Size = new System.Drawing.Size(128, 20);
			this.m_txtCity.TabIndex = 10;
			this.m_txtCity.Text = "";
			this.m_txtCity.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtCity_Validating);
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(24, 152);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.Size = new System.Drawing.Size(64, 16);
			this.m_lblCity.TabIndex = 15;
			this.m_lblCity.Text = "City:";
			// 
			// m_txtAddress2
			// 
			this.m_txtAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress2.Location = new System.Drawing.Point(128, 120);
			this.m_txtAddress2.Name = "m_txtAddress2";
			this.m_txtAddress2.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress2.TabIndex = 9;
			this.m_txtAddress2.Text = "";
			this.m_txtAddress2.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress2_Validating);
			// 
			// m_lblAddress2
			// 
			this.m_lblAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress2.Location = new System.Drawing.Point(24, 120);
			this.m_lblAddress2.Name = "m_lblAddress2";
			this.m_lblAddress2.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress2.TabIndex = 13;
			this.m_lblAddress2.Text = "Mailing Address 2:";
			// 
			// m_txtAddress1
			// 
			this.m_txtAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress1.Location = new System.Drawing.Point(128, 88);
			this.m_txtAddress1.Name = "m_txtAddress1";
			this.m_txtAddress1.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress1.TabIndex = 8;
			this.m_txtAddress1.Text = "";
			this.m_txtAddress1.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress1_Validating);
			// 
			// m_lblAddress1
			// 
			this.m_lblAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress1.Location = new System.Drawing.Point(24, 88);
			this.m_lblAddress1.Name = "m_lblAddress1";
			this.m_lblAddress1.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress1.TabIndex = 11;
			this.m_lblAddress1.Text = "Mailing Address 1:";
			// 
			// m_txtMiddleName
			// 
			this.m_txtMiddleName.Location = new System.Drawing.Point(376, 24);
			this.m_txtMiddleName.Name = "m_txtMiddleName";
			this.m_txtMiddleName.Size = new System.Drawing.Size(128, 20);
			this.m_txtMiddleName.TabIndex = 6;
			this.m_txtMiddleName.Text = "";
			this.m_txtMiddleName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtMiddleName_Validating);
			// 
			// m_lblMiddleName
			// 
			this.m_lblMiddleName.Location = new System.Drawing.Point(288, 24);
			this.m_lblMiddleName.Name = "m_lblMiddleName";
			this.m_lblMiddleName.Size = new System.Drawing.Size(80, 16);
			this.m_lblMiddleName.TabIndex = 9;
			this.m_lblMiddleName.Text = "Middle Name :";
			// 
			// m_txtFName
			// 
			this.m_txtFName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtFName.Location = new System.Drawing.Point(128, 24);
			this.m_txtFName.Name = "m_txtFName";
			this.m_txtFName.Size = new System.Drawing.Size(128, 20);
			this.m_txtFName.TabIndex = 5;
			this.m_txtFName.Text = "";
			this.m_txtFName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtFName_Validating);
			// 
			// m_lblFName
			// 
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
			this.m_txtLName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtLName.Location = new System.Drawing.Point(128, 56);
			this.m_txtLName.Name = "m_txtLName";
			this.m_txtLName.Size = new System.Drawing.Size(128, 20);
			this.m_txtLName.TabIndex = 7;
			this.m_txtLName.Text = "";
			this.m_txtLName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtLName_Validating);
			// 
			// m_txtEmaiID
			// 
			this.m_txtEmaiID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEmaiID.Location = new System.Drawing.Point(128, 216);
			this.m_txtEmaiID.Name = "m_txtEmaiID";
			this.m_txtEmaiID.Size = new System.Drawing.Size(128, 20);
			this.m_txtEmaiID.TabIndex = 14;
			this.m_txtEmaiID.Text = "";
			this.m_txtEmaiID.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtEmaiID_Validating_1);
			// 
			// m_txtTelephone
			// 
			this.m_txtTelephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtTelephone.Location = new System.Drawing.Point(128, 184);
			this.m_txtTelephone.Name = "m_txtTelephone";
			this.m_txtTelephone.Size = new System.Drawing.Size(128, 20);
			this.m_txtTelephone.TabIndex = 12;
			this.m_txtTelephone.Text = "";
			this.m_txtTelephone.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtTelephone_Validating);
			// 
			// m_tabPageRole
			// 
			this.m_tabPageRole.Controls.Add(this.m_nudAutoLogOffTimer);
			this.m_tabPageRole.Controls.Add(this.label23);
			this.m_tabPageRole.Controls.Add(this.label7);
			this.m_tabPageRole.Controls.Add(this.label8);
			this.m_tabPageRole.Controls.Add(this.label1);
			this.m_tabPageRole.Controls.Add(this.m_listPreviliges);
			this.m_tabPageRole.Controls.Add(this.m_lblRole);
			this.m_tabPageRole.Controls.Add(this.m_lblPrivilege);
			this.m_tabPageRole.Controls.Add(this.m_combRole);
			this.m_tabPageRole.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageRole.Name = "m_tabPageRole";
			this.m_tabPageRole.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageRole.TabIndex = 1;
			this.m_tabPageRole.Text = m_strRole + " Information";
			this.m_tabPageRole.Visible = false;
			// 
			// m_nudAutoLogOffTimer
			// 
			this.m_nudAutoLogOffTimer.Location = new System.Drawing.Point(152, 168);
			this.m_nudAutoLogOffTimer.Name = "m_nudAutoLogOffTimer";
			this.m_nudAutoLogOffTimer.Size = new System.Drawing.Size(56, 20);
			this.m_nudAutoLogOffTimer.TabIndex = 31;
			this.m_nudAutoLogOffTimer.TabStop = false;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(16, 168);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(136, 23);
			this.label23.TabIndex = 30;
			this.label23.Text = "AutoLogOff Timer (Mins) :";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(16, 256);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 16);
			this.label7.TabIndex = 24;
			this.label7.Text = " Mandatory  field";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(8, 256);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(8, 8);
			this.label8.TabIndex = 23;
			this.label8.Text = "* ";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(384, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(8, 8);
			this.label1.TabIndex = 20;
			this.label1.Text = "*";
			// 
			// m_listPreviliges
			// 
			this.m_listPreviliges.CausesValidation = false;
			this.m_listPreviliges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listPreviliges.Location = new System.Drawing.Point(152, 72);
			this.m_listPreviliges.Name = "m_listPreviliges";
			this.m_listPreviliges.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.m_listPreviliges.Size = new System.Drawing.Size(232, 79);
			this.m_listPreviliges.TabIndex = 17;

			this.m_listPreviliges.Enabled =false;
			this.m_listPreviliges.BackColor = BackColor;
			this.m_listPreviliges.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_listPreviliges_ItemCheck);
			// 
			// m_lblRole
			// 
			this.m_lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblRole.Location = new System.Drawing.Point(24, 32);
			this.m_lblRole.Name = "m_lblRole";
			this.m_lblRole.Size = new System.Drawing.Size(40, 16);
			this.m_lblRole.TabIndex = 0;
			this.m_lblRole.Text = m_strRole+" :";
			this.m_lblRole.AutoSize = true ;
			// 
			// m_lblPrivilege
			// 
			this.m_lblPrivilege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblPrivilege.Location = new System.Drawing.Point(24, 72);
			this.m_lblPrivilege.Name = "m_lblPrivilege";
			this.m_lblPrivilege.Size = new System.Drawing.Size(64, 16);
			this.m_lblPrivilege.TabIndex = 0;
			this.m_lblPrivilege.Text = m_strPrivilege+ " :";
			// 
			// m_combRole
			// 
			this.m_combRole.CausesValidation = false;
			this.m_combRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_combRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_combRole.Location = new System.Drawing.Point(152, 32);
			this.m_combRole.Name = "m_combRole";
			this.m_combRole.Size = new System.Drawing.Size(232, 21);
			this.m_combRole.TabIndex = 16;
			this.m_combRole.SelectedIndexChanged += new System.EventHandler(this.m_combRole_SelectedIndexChanged);
			// 
			// UMEditUserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 419);
			this.Name = "UMEditUserForm";
			this.Load += new System.EventHandler(this.UMEditUserForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMEditUserForm_HelpRequested);

			this.m_gpDispRole.ResumeLayout(false);
			this.m_tabNewUser.ResumeLayout(false);
			this.m_tabPageLogin.ResumeLayout(false);
			this.m_tabPageUser.ResumeLayout(false);
			this.m_tabPageRole.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_nudAutoLogOffTimer)).EndInit();

		}
		#endregion

		/// <summary>
		/// Function to update the data into the list during editing.
		/// EditUser() is to be called during editing
		/// </summary>
		/// <returns>0-if sucessfull</returns>
		public int EditUser(int iUsedId,string ErrorString)
		{
			// A negative id returns -1 before any field is touched.
			if (iUsedId < 0)
			{
				ErrorString = "Index of Element to be edited can not be " + iUsedId.ToString();
				return -1;
			}
			// The form must be an MDI child of UMMainForm before this is called. The users, roles
			// and privileges hashes are read from the parent.
			m_parentForm = (UMMainForm)MdiParent;
			// Every box is blanked first so values from a previously edited user do not linger.
			m_txtOldPassword.Text = m_txtNewPassword.Text = m_txtConfirmPassword.Text = m_txtFName.Text = m_txtMiddleName.Text = m_txtLName.Text = 
				m_txtAddress1.Text = m_txtAddress2.Text = m_txtEmaiID.Text = m_txtMobileNo.Text =
				m_txtTelephone.Text = m_txtCity.Text = m_txtPin.Text = String.Empty;
			
			// The user record is looked up in the parent's users hash by the given id.
			CUserInfo objEditUserInfo = new CUserInfo();
			objEditUserInfo = (CUserInfo)m_parentForm.m_UsersHash[iUsedId]; 
			// Kept so Save and the list handlers look up this same user later.
			m_EditingId = iUsedId;

			// One click toggles a privilege item without first selecting it.
			m_listPreviliges.CheckOnClick = true ;
				
			m_txtFName.Text = objEditUserInfo.m_stUserInfo.bstrFirstName;
			m_txtLName.Text = objEditUserInfo.m_stUserInfo.bstrLastName;
			m_txtLoginName.Text = objEditUserInfo.m_stUserInfo.bstrLoginName;
			m_txtAddress1.Text = objEditUserInfo.m_stUserInfo.bstrAddress1;
			m_txtAddress2.Text = objEditUserInfo.m_stUserInfo.bstrAddress2;
			m_txtEmaiID.Text = objEditUserInfo.m_stUserInfo.bstrEmailId;
			m_txtCity.Text = objEditUserInfo.m_stUserInfo.bstrCity;
			m_txtMiddleName.Text = objEditUserInfo.m_stUserInfo.bstrMiddleName;
			m_txtPin.Text = objEditUserInfo.m_stUserInfo.bstrZipCode;
			m_txtTelephone.Text = objEditUserInfo.m_stUserInfo.bstrPhoneNo;
			m_txtMobileNo.Text = objEditUserInfo.m_stUserInfo.bstrMobileNo;
			m_txtOldPassword.Text = m_txtNewPassword.Text = m_txtConfirmPassword.Text = String.Empty;
			// The numeric box is set through its text, from the stored timer value.
			m_nudAutoLogOffTimer.Text = objEditUserInfo.m_stUserInfo.iAutoLogOffTimer.ToString();

			// Save writes this back when the new password box is left blank.
			m_oldPassword = objEditUserInfo.m_stUserInfo.bstrPassword;

			// The combo and m_arrRoleId are cleared together and refilled in the same loop, so
			// they stay the same length.
			m_combRole.Items.Clear();
			m_arrRoleId.Clear();
			m_listPreviliges.Items.Clear();
			stNameIdInfo objInfo;

			CRoleInfo objRoleInfo = new CRoleInfo();
			// Roles appear in the hash's enumeration order, so the combo follows that order rather
			// than names or ids.
			IDictionaryEnumerator enumRolesHash = m_parentForm.m_RolesHash.GetEnumerator();

			while( enumRolesHash.MoveNext() )
			{
				objRoleInfo = (CRoleInfo)enumRolesHash.Value;
				
				objInfo = new stNameIdInfo();
				objInfo.iEntityId = objRoleInfo.stRoleName.iEntityId;
				objInfo.bstrEntityName = objRoleInfo.stRoleName.bstrEntityName;

				// m_arrRoleId is filled in the same enumeration as the combo items, so index i in
				// both refers to the same role.
				m_arrRoleId.Add(objInfo);

				m_combRole.Items.Add(objRoleInfo.stRoleName.bstrEntityName);
			}
			
			CPrvlgInfo objPrvlgInfo=new CPrvlgInfo();
			// Every privilege in the parent's hash is listed, not only those of the user or the
			// role.
			IDictionaryEnumerator enumPriviligesHash = m_parentForm.m_PriviligesHash.GetEnumerator();

			while( enumPriviligesHash.MoveNext() )
			{
				objPrvlgInfo = (CPrvlgInfo)enumPriviligesHash.Value;
				objInfo = new stNameIdInfo();
				objInfo.iEntityId = objPrvlgInfo.stPrvlgNameID.iEntityId;
				objInfo.bstrEntityName = objPrvlgInfo.stPrvlgNameID.bstrEntityName;
				// Privilege items hold names only. GetPriviligeId maps an item back to its id by
				// name, so privilege names must be unique.
				m_listPreviliges.Items.Add(objPrvlgInfo.stPrvlgNameID.bstrEntityName);
			}
			
			// Only the first entry of m_stRoleID is used as the user's role.
			int Position = m_combRole.FindStringExact(objEditUserInfo.m_stRoleID[0].bstrEntityName);
			
			// Save looks this name up again to get the old role id and compare it with the new
			// choice.
			m_oldRole = objEditUserInfo.m_stRoleID[0].bstrEntityName;
			
			// If the user's first role is not among the loaded roles, the method returns with no
			// role selected. Save then returns at once because SelectedIndex stays -1.
			if(Position < 0)
			{
			 	return 0;
			}
			else
			{
				// Setting SelectedIndex raises m_combRole_SelectedIndexChanged, which fills the
				// privilege check states. The role and privilege lists and m_EditingId must
				// already be set at this point.
				m_combRole.SelectedIndex = Position;
			}

			// Whether the role and privilege list stay editable depends on a key in the static
			// privileges hash of CServerHandler.
			if( CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE)	||
				CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE))
			{
				m_combRole.Enabled = true;
				m_listPreviliges.Enabled =true;
			}
			else
			{
				m_combRole.Enabled = false;
				m_listPreviliges.SelectionMode = SelectionMode.None;

				m_listPreviliges.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
				m_listPreviliges.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			}

			// Editing always opens on the login tab.
			m_tabNewUser.SelectedTab = m_tabPageLogin ;

			// The login names "admin" and "Admin" always get a locked role and privilege list,
			// whatever the current privileges allow.
			if(m_txtLoginName.Text == "admin" || m_txtLoginName.Text == "Admin")
			{
				m_combRole.Enabled =false;
				m_listPreviliges.SelectionMode = SelectionMode.None;
			}

			// The old password row is hidden on every edit, so a new password replaces the stored
			// one without the old one being typed.
			m_lblOldPAssword.Visible = false;
			m_txtOldPassword.Visible = false;
			// Unticking raises CheckedChanged when the box was ticked, which enables the new and
			// confirm password boxes again.
			m_chkResetPassword.Checked = false;
			
			m_txtFName.Focus();

			return 0;
		}

		/// <summary>
		/// Leaves the edit without sending anything to the server.
		/// </summary>
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			m_parentForm = (UMMainForm)MdiParent;
			// An empty error string tells the parent to leave the edit without an error.
			m_parentForm.m_SaveUserEdit_Click(String.Empty);
		}

		/// <summary>
		/// Runs once when the form loads and picks up the parent's auto-logoff setting.
		/// </summary>
		private void UMEditUserForm_Load(object sender, System.EventArgs e)
		{			
			// The auto-logoff row is shown only when the parent form requires auto-logoff.
			m_parentForm = (UMMainForm)MdiParent;
			if( m_parentForm.m_blnIsAutoLogOffNeeded )
			{
				label23.Visible = true;
				m_nudAutoLogOffTimer.Visible = true;
			}
			else
			{
				label23.Visible = false;
				m_nudAutoLogOffTimer.Visible = false;
			}

			// panel1 belongs to the base form and is hidden on this screen.
			panel1.Hide();
		}
		
		/// <summary>
		/// Validates input, copies every box into the stored user record, then runs the server
		/// steps; the parent learns the result through m_SaveUserEdit_Click.
		/// </summary>
		private void m_btnSave_Click(object sender, System.EventArgs e)
		{
			// With no role selected Save does nothing and shows no message.
			if (m_combRole.SelectedIndex < 0)
				return ;

			string				bstrErrorString = String.Empty;
			m_errMsg			= String.Empty;
			int					iIndex = m_combRole.SelectedIndex;

			// Password checks are skipped when Reset Password is ticked, because the typed fields
			// are then ignored. An empty new password passes the minimum-length check and keeps
			// the old one.
			if( !m_chkResetPassword.Checked )
			{
				// Check the password and confirmation password for length, alpabet and match
				if(m_txtNewPassword.Text.Length > 0)
				{			
					// For example, a 7-character new password is rejected; 8 or more passes this
					// check.
					if(m_txtNewPassword.Text.Length < MIN_STRING)
					{
						m_tabNewUser.SelectedTab = m_tabPageLogin;
						MessageBox.Show("Minimum password length is " + MIN_STRING.ToString(), "New " + m_strUser );
						m_txtNewPassword.Focus();
						return;
					}
				}
				
				// Two empty boxes match, so leaving both blank passes and keeps the stored
				// password.
				if(!m_txtNewPassword.Text.Equals(m_txtConfirmPassword.Text))
				{
					m_tabNewUser.SelectedTab = m_tabPageLogin;
					MessageBox.Show("New password and confirm password fields does not match. Please enter the passeword and confirm password again.","Edit " + m_strUser);
					// Both password boxes are cleared on a mismatch, so the user has to retype
					// both.
					m_txtNewPassword.Text = m_txtConfirmPassword.Text = String.Empty;
					m_txtNewPassword.Focus();
					return;
				}
			}
			
			// to check whether a role is being added to the user
			if(iIndex == -1)
			{
				m_tabNewUser.SelectedTab = m_tabPageLogin;
				MessageBox.Show("Please select the role for the user.","Edit " + m_strUser);
				m_combRole.Focus();
				return;
			}

			// First and last name must have at least one non-space character. Other fields may be
			// empty.
			if(m_txtFName.Text.Trim().Length == 0)
			{
				m_tabNewUser.SelectedTab = m_tabPageUser;
				MessageBox.Show("Please enter first name.","Edit " + m_strUser);
				m_txtFName.Focus();
				return;
			}
			
			if(m_txtLName.Text.Trim().Length == 0)
			{
				m_tabNewUser.SelectedTab = m_tabPageUser;
				MessageBox.Show("Please enter Last name.","Edit " + m_strUser);
				m_txtLName.Focus();
				return;
			}

			// The record for m_EditingId is fetched again, and every box is copied into it before
			// any server call.
			CUserInfo	objUserInfo = new CUserInfo();
				
			objUserInfo = (CUserInfo)m_parentForm.m_UsersHash[m_EditingId];
		
			objUserInfo.m_stUserInfo.bstrFirstName = m_txtFName.Text;
			objUserInfo.m_stUserInfo.bstrLastName = m_txtLName.Text;
			objUserInfo.m_stUserInfo.bstrEmailId = m_txtEmaiID.Text;
			
			objUserInfo.m_stUserInfo.bstrLoginName = m_txtLoginName.Text;
			// The typed password is set first; the try block below replaces it with the reset
			// password or the stored one.
			objUserInfo.m_stUserInfo.bstrPassword = m_txtNewPassword.Text;

			objUserInfo.m_stUserInfo.bstrAddress1 = m_txtAddress1.Text;
			objUserInfo.m_stUserInfo.bstrAddress2 = m_txtAddress2.Text;
			objUserInfo.m_stUserInfo.bstrMiddleName = m_txtMiddleName.Text;
			objUserInfo.m_stUserInfo.bstrCity = m_txtCity.Text;
			objUserInfo.m_stUserInfo.bstrMobileNo = m_txtMobileNo.Text;
			objUserInfo.m_stUserInfo.bstrPhoneNo = m_txtTelephone.Text;
			objUserInfo.m_stUserInfo.bstrZipCode = m_txtPin.Text;
			// The timer's text is parsed as an unsigned number.
			objUserInfo.m_stUserInfo.iAutoLogOffTimer = Convert.ToUInt32( m_nudAutoLogOffTimer.Text );
			// Previously deleted privileges
			stContradictingPrivilegeInfo[]	arrContradictingPrivileges	= null;

			// Previously deleted roles
			stContradictingPrivilegeInfo[]	arrContradictingRoles		= null;

			// Newly added privileges
			stNameIdInfo[]					arrAddPrivileges			= null;

			#region Set Password operation is successful
			// The server steps run in order: update the user, remove the old role, remove each of
			// the user's privileges, add the new role, then add the checked extras. A failure at
			// any step reports m_errMsg to the parent and stops. Steps already done on the server
			// remain.
			try	
			{
				// Set by either password branch below and read for the message after the role
				// step.
				bool blnIsPasswordChanged = false;
				string strResetPassword = null;
				// A reset password overrides any typed new password.
				if( m_chkResetPassword.Checked )
				{
					strResetPassword = GenerateResetPassword();
					objUserInfo.m_stUserInfo.bstrPassword = strResetPassword;
					blnIsPasswordChanged = true;
				}

				// If the password is not changed for this user. Let the password be the same as
				// the previous password.
				if( objUserInfo.m_stUserInfo.bstrPassword.Trim().Length == 0 )
				{
					objUserInfo.m_stUserInfo.bstrPassword = m_oldPassword ;
				}
				else
				{
					// Any non-blank password, typed or generated, counts as a change; a blank box
					// sends m_oldPassword and counts as none.
					blnIsPasswordChanged = true;
				}
				// Update the selected values in the tab
				if(m_objServerHandler.UpdateUser(objUserInfo.m_stUserInfo) == false)
				{
					m_parentForm.m_SaveUserEdit_Click(m_errMsg);
					return;
				}

				// Dissociate the older role for this user
				if(m_objServerHandler.DissociateRolefromUser(objUserInfo.m_stRoleID[0].iEntityId,objUserInfo.m_stUserNameID.iEntityId) == false)
				{
					m_parentForm.m_SaveUserEdit_Click(m_errMsg);
					return;
				}

				// Dissociate the privileges of that role
				for(int i=0 ; i<m_parentForm.GetCount(objUserInfo.m_Privileges) ; i++)
				{
					// Each privilege held in the loaded user record is removed by its entity id,
					// with the user entity type.
					if( m_objServerHandler.DeletePrivilegeEntityAssociation(Convert.ToUInt32( HCM_ENTITY_TYPE.HCM_USER), Convert.ToUInt32(objUserInfo.m_stUserInfo.iEntityId), Convert.ToUInt32(objUserInfo.m_Privileges[i].iEntityId)) == false)
					{
						m_parentForm.m_SaveUserEdit_Click(m_errMsg);
						return;
					}
				}

				//Find the new Role ID
				int iOldRoleId	= GetRoleId(m_oldRole);
				// The old role is found by the name remembered in EditUser, and the new one by the
				// combo text. Equal ids mean the role did not change.
				int iRoleId = GetRoleId(m_combRole.SelectedIndex);
				// -1 means the combo text matched no role name, and Save returns here.
				if(iRoleId == -1)
				{
					return ;
				}

				// For example, old id 3 and new id 5 set the flag, while id 3 again leaves it
				// false.
				bool blnIsRoleChanged = false;
				if( iOldRoleId != iRoleId )
				{
					blnIsRoleChanged = true;
				}
				
				uint iNewRoleID = Convert.ToUInt32(iRoleId);
						
				// Associate the new role and privileges
				if(m_objServerHandler.AssociateRoletoUser(iNewRoleID,objUserInfo.m_stUserInfo.iEntityId,ref arrContradictingPrivileges,ref arrContradictingRoles) == false)
				{
					m_parentForm.m_SaveUserEdit_Click(m_errMsg);
					return;
				}
			
				// The change messages come before the reset-password message, so the generated
				// password is always shown last.
				if( blnIsRoleChanged && blnIsPasswordChanged != false )
				{
					MessageBox.Show("Password and Role have been changed");
				}
				else if( blnIsRoleChanged )
				{
					MessageBox.Show("Role has been changed");
				}
				else if( blnIsPasswordChanged )
				{
					MessageBox.Show("Password has been changed");
				}

				if( strResetPassword != null )
				{
					MessageBox.Show("The new password for " + objUserInfo.m_stUserInfo.bstrLoginName + " is: " + strResetPassword, "Edit " + m_strUser);
				}

				// Now associate the individual previliges to the user
				int iCount = m_parentForm.GetCount(objUserInfo.m_Privileges);

				CRoleInfo objRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[Convert.ToInt32(iNewRoleID)];
			
				// now associate the necessary privileges to the user
				for(int i=0;i<m_listPreviliges.Items.Count;i++)
				{
					int previlige_id = GetPriviligeId(i) ;

					// An item name that matches no privilege makes Save return here.
					if(previlige_id == -1)
					{
						return;
					}

					// Check whether the privilege is already in the role
					if( PriviliegInRole(previlige_id,Convert.ToInt32(iNewRoleID)) == true )
					{
						continue;
					}

					if(	m_listPreviliges.GetItemChecked(i) &&	
						(PriviliegInRole(previlige_id,Convert.ToInt32(iNewRoleID)) == false)	)
					{
						// associate the privilege with the user
						if(m_objServerHandler.AssociatePrivilege(HCM_ENTITY_TYPE.HCM_USER,objUserInfo.m_stUserInfo.iEntityId,Convert.ToUInt32(GetPriviligeId(i)),ref arrAddPrivileges,ref arrContradictingRoles) == false)
						{	
							m_parentForm.m_SaveUserEdit_Click(m_errMsg);
							return;
						}
					}
				}
			}
			catch(Exception err)
			{
				m_errMsg = err.Message;
				m_errSource = err.Source;
				m_errstrackTrace = err.StackTrace;
				MessageBox.Show(err.ToString());
			}
			#endregion

			// The parent is notified even after an exception. m_errMsg then carries the exception
			// message, and otherwise stays empty.
			m_parentForm.m_SaveUserEdit_Click(m_errMsg);
		
		}

		/// <summary>
		/// Runs when focus leaves the box. A value over 75 trimmed characters cancels the move,
		/// keeps focus here and clears the box, so it must be typed again.
		/// </summary>
		private void m_txtFName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtFName.Text.Length > 0)
			{
				if(!Check(m_txtFName.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtFName.Focus();
					m_txtFName.SelectAll() ;
					m_txtFName.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the email box's trimmed length against MAX_STRING and clears the box on failure.
		/// </summary>
		private void m_txtEmaiID_Validating_1(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtFName.Text.Length > 0)
			{
				if(!Check(m_txtEmaiID.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtEmaiID.Focus();
					m_txtEmaiID.SelectAll() ;
					m_txtEmaiID.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the last name box's trimmed length against MAX_STRING and clears the box on
		/// failure.
		/// </summary>
		private void m_txtLName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtFName.Text.Length > 0)
			{
				if(!Check(m_txtLName.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtLName.Focus();
					m_txtLName.SelectAll() ;
					m_txtLName.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the telephone box's trimmed length against MAX_STRING and clears the box on
		/// failure.
		/// </summary>
		private void m_txtTelephone_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtFName.Text.Length > 0)
			{
				if(!Check(m_txtTelephone.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtTelephone.Focus();
					m_txtTelephone.SelectAll() ;
					m_txtTelephone.Clear();
				}
			}
		}

		private bool Check(string str, int len)
		{
			// The length is counted after trimming, so "  abc  " counts as 3. A value of exactly
			// MAX_STRING (75) characters passes.
			str = str.Trim();

			// While the mouse is over Close, every length check passes. Focus leaves a text box
			// when Close is clicked, which raises Validating first. A failing check would set
			// e.Cancel, keep focus in the box and stop the form from closing.
			if( m_blnCancelClicked == true )
			{
				return true;
			}

			// On failure the message states the limit; for example, 76 trimmed characters against
			// 75 fail.
			if (!Check_MAXLimit(str,len))
			{
				MessageBox.Show("Entered value is out of range."
					+"Maximum string length allowed is " + len.ToString());
				return false;
			}
			return true ;
		}

		/// <summary>
		/// Returns false only when str is longer than len, so equal length passes.
		/// </summary>
		bool Check_MAXLimit(string str,int len)
		{
			if (str.Length > len)
				return false;
			return true ;
		}

		/// <summary>
		/// Builds the reset password from 62 letters and digits. limit = 256 - (256 % 62) = 256 - 8
		/// = 248, so random bytes 248 to 255 are thrown away and each character comes up exactly 4
		/// times in 0..247. That keeps every character equally likely. The result is MIN_STRING * 2
		/// = 16 characters long.
		/// </summary>
		private static string GenerateResetPassword()
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			int limit = 256 - (256 % chars.Length);
			char[] result = new char[MIN_STRING * 2];
			byte[] buffer = new byte[1];
			// Bytes come from the platform's cryptographic random number generator.
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			int pos = 0;
			while (pos < result.Length)
			{
				// One byte is drawn per attempt, about 256/248 draws per character on average, so
				// about 16.5 draws for all 16.
				rng.GetBytes(buffer);
				// A rejected byte does not advance pos, so the loop runs until all 16 slots hold
				// an accepted byte.
				if (buffer[0] < limit)
				{
					// For example, byte 70 gives 70 % 62 = 8, the ninth character of chars.
					result[pos++] = chars[buffer[0] % chars.Length];
				}
			}
			return new string(result);
		}

		/// <summary>
		/// Any privilege that belongs to the selected role is forced to Indeterminate. A click
		/// therefore cannot check or uncheck privileges the role already grants.
		/// </summary>
		private void m_listPreviliges_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			//Find the ROLE  id
			int currentRoleId = GetRoleId(m_combRole.SelectedIndex);
		
			CRoleInfo		objSelectedRoleInfo;
			objSelectedRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[currentRoleId];

			CUserInfo		objSelectedUserInfo = new CUserInfo();

			objSelectedUserInfo = (CUserInfo)m_parentForm.m_UsersHash[m_EditingId];
			
			for (int iTempCount = 0;iTempCount < m_parentForm.GetCount(objSelectedRoleInfo.arrPrivileges);iTempCount++)
			{
				// A privilege is matched by the id of the clicked item's name; on a match the
				// requested state is replaced.
				if (GetPriviligeId(e.Index) ==  
					objSelectedRoleInfo.arrPrivileges[iTempCount].iEntityId)
				{
					e.NewValue =  CheckState.Indeterminate;
				}
			}
		}

		/// <summary>
		/// Redraws the privilege list's check states for the picked role.
		/// </summary>
		private void m_combRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Without a selection there is no role to look up.
            if (m_combRole.SelectedIndex < 0)
                return;

			m_parentForm = (UMMainForm)MdiParent;
		
			// Find the selected ROLE.
			int iTabCount, iSelectedIndex;
			
			CUserInfo objInfo = new CUserInfo();
			objInfo = (CUserInfo)m_parentForm.m_UsersHash[m_EditingId]; 
			
			// get the selected role from the comboBox
			CRoleInfo objSelectedRoleInfo = new CRoleInfo();
			iSelectedIndex = GetRoleId(m_combRole.SelectedIndex);
			// The role is fetched by the id found for its combo text.
			objSelectedRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[iSelectedIndex];

			iTabCount = m_parentForm.GetCount(objInfo.m_Privileges);
			int iPrevTabCount = m_parentForm.GetCount(objSelectedRoleInfo.arrPrivileges);

			//to update the color of the role privileges		
			try
			{
				// The ItemCheck handler is detached while states are set here. Otherwise it would
				// force Indeterminate on every role privilege and override the Unchecked and
				// Checked states set below. It is attached again after the loops.
				m_listPreviliges.ItemCheck -= new ItemCheckEventHandler(m_listPreviliges_ItemCheck);

				for (int j = 0;j < m_listPreviliges.Items.Count; j++)
				{
					// Every item starts Unchecked so no state from the previous role remains.
					m_listPreviliges.SetItemCheckState(j,CheckState.Unchecked);
				}

				// For each item, role privileges are marked Indeterminate first. The user's own
				// privileges are marked Checked afterwards, so a privilege in both lists ends up
				// Checked.
				for( int j = 0; j < m_listPreviliges.Items.Count; j++ )
				{
					for (int i = 0;i < m_parentForm.GetCount(objSelectedRoleInfo.arrPrivileges);i++)
					{
						// Items are matched to the role's privileges by exact name, not by id.
						if ( m_listPreviliges.Items[j].Equals(objSelectedRoleInfo.arrPrivileges[i].bstrEntityName) )
						{
							m_listPreviliges.SetItemCheckState(j,CheckState.Indeterminate);
							break;
						}
					}
	                    
					for (int k = 0; k < m_parentForm.GetCount(objInfo.m_Privileges);k++)
					{
						if ( m_listPreviliges.Items[j].Equals(objInfo.m_Privileges[k].bstrEntityName) )
						{
							// The user's extra privileges are shown only when the selected role
							// matches the user's current role, compared trimmed and
							// case-insensitively. Picking a different role leaves only that role's
							// privileges marked.
							if (objInfo.m_stRoleID[0].bstrEntityName.Trim().ToUpper().Equals(objSelectedRoleInfo.stRoleName.bstrEntityName.Trim().ToUpper()))
							{
								m_listPreviliges.SetItemCheckState(j,CheckState.Checked);
								break;
							}
						}
					}
				}
				m_listPreviliges.ItemCheck += new ItemCheckEventHandler(m_listPreviliges_ItemCheck);
			}
			catch(Exception err)
			{
				// The error is recorded and shown, and the list keeps the states set so far.
				m_errMsg = err.Message;
				m_errSource = err.Source;
				m_errstrackTrace = err.StackTrace;
				MessageBox.Show(err.ToString());
			}
		}

		/// <summary>
		/// While this flag is set, Check lets every value pass, so focus can leave a box that fails
		/// when Close is clicked.
		/// </summary>
		private void m_btnClose_MouseEnter(object sender, System.EventArgs e)
		{
			m_blnCancelClicked = true;
		}

		private void m_btnClose_MouseLeave(object sender, System.EventArgs e)
		{
			// Once the mouse leaves Close the length checks apply again.
			m_blnCancelClicked = false;
		}

		/// <summary>
		/// Finds the role id by matching the combo text at SelectedIndex against role names. It
		/// returns the first match, or -1 if none matches.
		/// </summary>
		int GetRoleId(int SelectedIndex)
		{
			CRoleInfo objRoleInfo;
			IDictionaryEnumerator enumRolesHash = m_parentForm.m_RolesHash.GetEnumerator();

			while( enumRolesHash.MoveNext() )
			{
				objRoleInfo = (CRoleInfo)enumRolesHash.Value;

				// Exact, case-sensitive name comparison; when two roles share a name, the first
				// one enumerated wins.
				if (objRoleInfo.stRoleName.bstrEntityName.Equals(m_combRole.Items[SelectedIndex].ToString()))
					return Convert.ToInt32(objRoleInfo.stRoleName.iEntityId);
			}
			
			return -1; //invaild ID	
		}

		/// <summary>
		/// The same search by a given name, used for the role name remembered in EditUser.
		/// </summary>
		int GetRoleId(string strRoleName)
		{
			CRoleInfo objRoleInfo;
			IDictionaryEnumerator enumRolesHash = m_parentForm.m_RolesHash.GetEnumerator();

			while( enumRolesHash.MoveNext() )
			{
				objRoleInfo = (CRoleInfo)enumRolesHash.Value;

				if (objRoleInfo.stRoleName.bstrEntityName.Equals(strRoleName))
					return Convert.ToInt32(objRoleInfo.stRoleName.iEntityId);
			}

			return -1; //invaild ID
		}


		/// <summary>
		/// Finds the privilege id by the item name at SelectedIndex, or -1 if no privilege has that
		/// name.
		/// </summary>
		int GetPriviligeId(int SelectedIndex)
		{
			CPrvlgInfo objInfo;
			IDictionaryEnumerator enumPriviligesHash = m_parentForm.m_PriviligesHash.GetEnumerator();

			while( enumPriviligesHash.MoveNext() )
			{
				objInfo = (CPrvlgInfo)enumPriviligesHash.Value;
				
				// Exact, case-sensitive comparison with the item's text; when two privileges share
				// a name, the first one enumerated wins.
				if (objInfo.stPrvlgNameID.bstrEntityName.Equals(m_listPreviliges.Items[SelectedIndex].ToString()))
					return Convert.ToInt32(objInfo.stPrvlgNameID.iEntityId);
			}

			return -1;
		}
		
		/// <summary>
		/// The roles hash is keyed by role id. The id must exist in it, or the lookup yields no
		/// role.
		/// </summary>
		bool PriviliegInRole(int iPriviligeID,int uintRoleID)
		{
			CRoleInfo objInfo = (CRoleInfo)m_parentForm.m_RolesHash[uintRoleID];

			// Linear scan of the role's privileges, comparing entity ids.
			for (int i = 0; i < m_parentForm.GetCount(objInfo.arrPrivileges);i++)
			{
				if ( objInfo.arrPrivileges[i].iEntityId == iPriviligeID)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Checks the old password box's trimmed length against MAX_STRING and clears the box on
		/// failure.
		/// </summary>
		private void m_txtOldPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtOldPassword.Text.Length > 0)
			{
				if(!Check(m_txtOldPassword.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtOldPassword.Focus();
					m_txtOldPassword.SelectAll() ;
					m_txtOldPassword.Clear();
				}
			}
		}

		/// <summary>
		/// Same trimmed-length check for the new password; a failing box is cleared and keeps
		/// focus.
		/// </summary>
		private void m_txtNewPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtNewPassword.Text.Length > 0)
			{
				if(!Check(m_txtNewPassword.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtNewPassword.Focus();
					m_txtNewPassword.SelectAll() ;
					m_txtNewPassword.Clear();
				}
			}
		}

		/// <summary>
		/// Same trimmed-length check for the confirmation box, which is cleared on failure.
		/// </summary>
		private void m_txtConfirmPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtConfirmPassword.Text.Length > 0)
			{
				if(!Check(m_txtConfirmPassword.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtConfirmPassword.Focus();
					m_txtConfirmPassword.SelectAll() ;
					m_txtConfirmPassword.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the middle name box, which may be empty, against MAX_STRING.
		/// </summary>
		private void m_txtMiddleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtMiddleName.Text.Length > 0)
			{
				if(!Check(m_txtMiddleName.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtMiddleName.Focus();
					m_txtMiddleName.SelectAll() ;
					m_txtMiddleName.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the first address line against MAX_STRING and clears it on failure.
		/// </summary>
		private void m_txtAddress1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtAddress1.Text.Length > 0)
			{
				if(!Check(m_txtAddress1.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtAddress1.Focus();
					m_txtAddress1.SelectAll() ;
					m_txtAddress1.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the second address line against MAX_STRING and clears it on failure.
		/// </summary>
		private void m_txtAddress2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtAddress2.Text.Length > 0)
			{
				if(!Check(m_txtAddress2.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtAddress2.Focus();
					m_txtAddress2.SelectAll() ;
					m_txtAddress2.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the city box against MAX_STRING and clears it on failure.
		/// </summary>
		private void m_txtCity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtCity.Text.Length > 0)
			{
				if(!Check(m_txtCity.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtCity.Focus();
					m_txtCity.SelectAll() ;
					m_txtCity.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the pin code box against MAX_STRING; its content is not otherwise checked.
		/// </summary>
		private void m_txtPin_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtPin.Text.Length > 0)
			{
				if(!Check(m_txtPin.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtPin.Focus();
					m_txtPin.SelectAll() ;
					m_txtPin.Clear();
				}
			}
		}

		/// <summary>
		/// Checks the mobile number box against MAX_STRING; its content is not otherwise checked.
		/// </summary>
		private void m_txtMobileNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_txtMobileNo.Text.Length > 0)
			{
				if(!Check(m_txtMobileNo.Text,MAX_STRING))
				{
					e.Cancel = true ;
					m_txtMobileNo.Focus();
					m_txtMobileNo.SelectAll() ;
					m_txtMobileNo.Clear();
				}
			}
		}

		private void UMEditUserForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}

		private void m_chkResetPassword_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking Reset Password disables the typed password fields, since Save then generates
			// the password itself.
			if( m_chkResetPassword.Checked )
			{
				// The labels are disabled along with the boxes; any typed text stays in the boxes,
				// but Save ignores it while the box is ticked.
				m_lblNewPassword.Enabled = false;
				m_lblConfirmPassword.Enabled = false;
				m_txtNewPassword.Enabled = false;
				m_txtConfirmPassword.Enabled = false;
			}
			else
			{
				m_lblNewPassword.Enabled = true;
				m_lblConfirmPassword.Enabled = true;
				m_txtNewPassword.Enabled = true;
				m_txtConfirmPassword.Enabled = true;
			}
		}
	}
}
