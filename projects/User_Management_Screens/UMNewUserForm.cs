/*
 * Collects login, personal and role data for one new user and creates that user through
 * CServerHandler. The form must run as an MDI child of UMMainForm. The parent's role, privilege
 * and group hash tables fill the role combo and the privilege list by entity name, and a chosen
 * entry is mapped back to its id by matching the name again. Choosing a role marks its privileges
 * in the list, and the Validating handlers enforce length limits through Check. Save runs a fixed
 * chain of checks, creates the user, links the role, one group and any extra checked privileges,
 * then calls the parent's m_SaveUserNew_Click, as Close also does.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using UserManagement;

namespace User_Management_Screens
{
	
	/// <summary>
	/// Controls such as m_gpDispRole, panel1 and the m_btn buttons are used here without being
	/// declared in this class, so they come from UMBaseForm. InitializeComponent only renames,
	/// retitles and wires them.
	/// </summary>
	public class UMNewUserForm : UMBaseForm
	{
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
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label m_lblAddress1;
		private System.Windows.Forms.TextBox m_txtAddress1;
		private System.Windows.Forms.Label m_lblAddress2;
		private System.Windows.Forms.TextBox m_txtAddress2;
		private System.Windows.Forms.Label m_lblCity;
		private System.Windows.Forms.Label m_lblPin;
		private System.Windows.Forms.TextBox m_txtCity;
		private System.Windows.Forms.TextBox m_txtPin;

		/// <summary>
		/// Hold the message, source and stack trace of the last exception caught in FillInfo or
		/// m_combRole_SelectedIndexChanged.
		/// </summary>
		private string m_errMsg;
		private string m_errSource;
		private string m_errstrackTrace;
		/// <summary>
		/// Cached MDI parent. Load, FillInfo, Close and the role handler reassign it from
		/// MdiParent. GetRoleId, GetPriviligeId, PriviliegInRole, the ItemCheck handler and the
		/// group loop in Save use it as stored, so they depend on Load having run first.
		/// </summary>
		private UMMainForm m_parentForm;
		private CServerHandler m_objServerHandler;
		/// <summary>
		/// True only while the pointer is over the Close button. While it is set, Check accepts
		/// every value with no message, so leaving a field toward Close raises no length error.
		/// </summary>
		private bool m_blnCancelClicked;
		/// <summary>
		/// Gets one id and name pair per role each time FillInfo runs, and only Load clears it.
		/// Save finds role ids by name through GetRoleId instead.
		/// </summary>
		private ArrayList m_arrRoleId;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label m_lblLogin;
		private System.Windows.Forms.Label m_lblPassword;
		private System.Windows.Forms.TextBox m_txtLogin;
		private System.Windows.Forms.TextBox m_txtPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabPage m_tabPageLogin;
		private System.Windows.Forms.TextBox m_txtConfirmPassword;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;

		/// <summary>
		/// Upper length bound for every text field checked through Check, and the MaxLength of both
		/// password boxes.
		/// </summary>
		const int MAX_STRING = 75;
		/// <summary>
		/// Lower length bound, applied only to the password and the confirm password.
		/// </summary>
		const int MIN_STRING = 8;

		
		private System.Windows.Forms.TextBox m_txtMiddleName;
		private System.Windows.Forms.TextBox m_txtMobileNo;
		private Label label9;
		private Label labelStar;
		private Label label10;
		private Label label11;
		private Label label12;
		private Label label13;
		private Label label14;
        private NumericUpDown m_nudAutoLogOffTimer;
        private Label label23;

		/// <summary>
		/// Value that FillInfo returns on success; Load and AddNewClicked compare against it.
		/// </summary>
		public static int UM_SUCCESS = 0;

		/// <summary>
		/// Caption words used in tab titles, labels and message boxes. The constructor replaces
		/// each one that it receives as a non-empty argument.
		/// </summary>
		private string m_strRole = "Role";
        private string m_strRoleManager = "Role Manager";
        private string m_strUser = "User";
        private string m_strUserManager = "User Manager";
        private string m_strPrivilege = "Privilege";

        /// <summary>
        /// Null or empty caption arguments keep the defaults above. The captions are set before
        /// InitializeComponent because the designer code builds the group title, the tab titles and
        /// the role and privilege labels from m_strUser, m_strRole and m_strPrivilege.
        /// </summary>
        public UMNewUserForm(CServerHandler pHCMServer, string strRoleName, string strRoleManagerName, string strUser, string strUserManager, string strPrivilege) : base()
		{

            if (strRoleName != null && strRoleName != "")
            {
                m_strRole = strRoleName;
            }

            if (strRoleManagerName != null && strRoleManagerName != "")
            {
                // The role manager name is stored with two trailing spaces appended, so "Admin"
                // becomes "Admin  ".
                m_strRoleManager = strRoleManagerName + "  ";
            }

            if (strUser != null && strUser != "")
            {
                m_strUser = strUser;
            }

            if (strUserManager != null && strUserManager != "")
            {
                m_strUserManager = strUserManager;
            }

            if (strPrivilege != null && strPrivilege != "")
            {
                m_strPrivilege = strPrivilege;
            }

			// A null server handler throws after the captions are set but before any control is
			// created.
			if(pHCMServer == null)
			{
				throw new ArgumentNullException() ;
			}
			InitializeComponent();
			m_objServerHandler = pHCMServer;
			m_blnCancelClicked = false;
			m_arrRoleId = new ArrayList();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.label9 = new System.Windows.Forms.Label();
			this.labelStar = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_lblLogin = new System.Windows.Forms.Label();
			this.m_lblPassword = new System.Windows.Forms.Label();
			this.m_txtLogin = new System.Windows.Forms.TextBox();
			this.m_txtPassword = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_txtConfirmPassword = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.m_tabPageUser = new System.Windows.Forms.TabPage();
			this.label14 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.m_txtCity = new System.Windows.Forms.TextBox();
			this.m_lblPin = new System.Windows.Forms.Label();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_txtMiddleName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_txtFName = new System.Windows.Forms.TextBox();
			this.m_lblFName = new System.Windows.Forms.Label();
			this.m_lblLName = new System.Windows.Forms.Label();
			this.m_lblAddress1 = new System.Windows.Forms.Label();
			this.m_lblEmailId = new System.Windows.Forms.Label();
			this.m_lblTelephone = new System.Windows.Forms.Label();
			this.m_txtLName = new System.Windows.Forms.TextBox();
			this.m_txtEmaiID = new System.Windows.Forms.TextBox();
			this.m_txtTelephone = new System.Windows.Forms.TextBox();
			this.m_txtAddress1 = new System.Windows.Forms.TextBox();
			this.m_lblAddress2 = new System.Windows.Forms.Label();
			this.m_txtAddress2 = new System.Windows.Forms.TextBox();
			this.m_txtPin = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_txtMobileNo = new System.Windows.Forms.TextBox();
			this.m_tabPageRole = new System.Windows.Forms.TabPage();
            this.m_nudAutoLogOffTimer = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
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
			this.m_gpDispRole.Text = "Add " + this.m_strUser;
            // 
			// panel1
			// 
            this.panel1.Name = "panel1";
            // 
            // m_btnView
            // 
            this.m_btnView.Name = "m_btnView";
            this.m_btnView.Text = "ViewDetails";
            // 
            // m_btnNew
            // 
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Text = "Add New " ;
			 // 
			// m_btnEdit
			// 
            this.m_btnEdit.Enabled=false;
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Text = "Edit ";
			// 
			// m_btnDelete
			// 
            this.m_btnDelete.Enabled=false;
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Text = "Delete ";
			// 
			// m_btnSave
			// 
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.TabIndex = 17;
			this.m_btnSave.Click+=new EventHandler(m_btnSave_Click);	
			// 
			// m_btnClose
			// 
            this.m_btnClose.CausesValidation = false;
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.TabIndex = 18;
			this.m_btnClose.Click+=new EventHandler(m_btnClose_Click);
			this.m_btnClose.MouseEnter+=new EventHandler(m_btnClose_MouseEnter);
			this.m_btnClose.MouseLeave+=new EventHandler(m_btnClose_MouseLeave);
			// 
			// m_tabNewUser
			// 
			this.m_tabNewUser.CausesValidation = false;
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
			this.m_tabPageLogin.Controls.Add(this.label9);
			this.m_tabPageLogin.Controls.Add(this.labelStar);
			this.m_tabPageLogin.Controls.Add(this.label4);
			this.m_tabPageLogin.Controls.Add(this.m_lblLogin);
			this.m_tabPageLogin.Controls.Add(this.m_lblPassword);
			this.m_tabPageLogin.Controls.Add(this.m_txtLogin);
			this.m_tabPageLogin.Controls.Add(this.m_txtPassword);
			this.m_tabPageLogin.Controls.Add(this.label3);
			this.m_tabPageLogin.Controls.Add(this.m_txtConfirmPassword);
			this.m_tabPageLogin.Controls.Add(this.label5);
			this.m_tabPageLogin.Controls.Add(this.label6);
			this.m_tabPageLogin.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageLogin.Name = "m_tabPageLogin";
			this.m_tabPageLogin.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageLogin.TabIndex = 2;
			this.m_tabPageLogin.Text = "Login Information";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(16, 256);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 16);
			this.label9.TabIndex = 24;
			this.label9.Text = " Mandatory  field";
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
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(288, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(8, 8);
			this.label4.TabIndex = 14;
			this.label4.Text = "*";
			// 
			// m_lblLogin
			// 
			this.m_lblLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblLogin.Location = new System.Drawing.Point(24, 32);
			this.m_lblLogin.Name = "m_lblLogin";
			this.m_lblLogin.Size = new System.Drawing.Size(72, 16);
			this.m_lblLogin.TabIndex = 10;
			this.m_lblLogin.Text = "Login Name :";
			// 
			// m_lblPassword
			// 
			this.m_lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblPassword.Location = new System.Drawing.Point(24, 72);
			this.m_lblPassword.Name = "m_lblPassword";
			this.m_lblPassword.Size = new System.Drawing.Size(64, 16);
			this.m_lblPassword.TabIndex = 9;
			this.m_lblPassword.Text = "Password :";
			// 
			// m_txtLogin
			// 
			this.m_txtLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtLogin.Location = new System.Drawing.Point(128, 32);
			this.m_txtLogin.Name = "m_txtLogin";
			this.m_txtLogin.Size = new System.Drawing.Size(160, 20);
			this.m_txtLogin.TabIndex = 1;
			this.m_txtLogin.Text = "";
			this.m_txtLogin.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtLogin_Validating_1);
			// 
			// m_txtPassword
			// 
			this.m_txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtPassword.Location = new System.Drawing.Point(128, 72);
			this.m_txtPassword.Name = "m_txtPassword";
			this.m_txtPassword.PasswordChar = '*';
			this.m_txtPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtPassword.TabIndex = 2;
			this.m_txtPassword.Text = "";			
			this.m_txtPassword.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtPassword_Validating_1);
			this.m_txtPassword.MaxLength = MAX_STRING;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(24, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "Confirm Password :";
			// 
			// m_txtConfirmPassword
			// 
			this.m_txtConfirmPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtConfirmPassword.Location = new System.Drawing.Point(128, 112);
			this.m_txtConfirmPassword.Name = "m_txtConfirmPassword";
			this.m_txtConfirmPassword.PasswordChar = '*';
			this.m_txtConfirmPassword.Size = new System.Drawing.Size(160, 20);
			this.m_txtConfirmPassword.TabIndex = 3;
			this.m_txtConfirmPassword.Text = "";
			this.m_txtConfirmPassword.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtConfirmPassword_Validating);
			this.m_txtConfirmPassword.MaxLength = MAX_STRING;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(288, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(8, 8);
			this.label5.TabIndex = 14;
			this.label5.Text = "*";
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(288, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(8, 8);
			this.label6.TabIndex = 14;
			this.label6.Text = "*";
			// 
			// m_tabPageUser
			// 
			this.m_tabPageUser.Controls.Add(this.label14);
			this.m_tabPageUser.Controls.Add(this.label10);
			this.m_tabPageUser.Controls.Add(this.label11);
			this.m_tabPageUser.Controls.Add(this.label7);
			this.m_tabPageUser.Controls.Add(this.m_txtCity);
			this.m_tabPageUser.Controls.Add(this.m_lblPin);
			this.m_tabPageUser.Controls.Add(this.m_lblCity);
			this.m_tabPageUser.Controls.Add(this.m_txtMiddleName);
			this.m_tabPageUser.Controls.Add(this.label1);
			this.m_tabPageUser.Controls.Add(this.m_txtFName);
			this.m_tabPageUser.Controls.Add(this.m_lblFName);
			this.m_tabPageUser.Controls.Add(this.m_lblLName);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress1);
			this.m_tabPageUser.Controls.Add(this.m_lblEmailId);
			this.m_tabPageUser.Controls.Add(this.m_lblTelephone);
			this.m_tabPageUser.Controls.Add(this.m_txtLName);
			this.m_tabPageUser.Controls.Add(this.m_txtEmaiID);
			this.m_tabPageUser.Controls.Add(this.m_txtTelephone);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress1);
			this.m_tabPageUser.Controls.Add(this.m_lblAddress2);
			this.m_tabPageUser.Controls.Add(this.m_txtAddress2);
			this.m_tabPageUser.Controls.Add(this.m_txtPin);
			this.m_tabPageUser.Controls.Add(this.label2);
			this.m_tabPageUser.Controls.Add(this.m_txtMobileNo);
			this.m_tabPageUser.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageUser.Name = "m_tabPageUser";
			this.m_tabPageUser.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageUser.TabIndex = 0;
			this.m_tabPageUser.Text = this.m_strUser + " Information";
			this.m_tabPageUser.Click += new System.EventHandler(this.m_tabPageUser_Click);
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(256, 56);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(8, 8);
			this.label14.TabIndex = 25;
			this.label14.Text = "*";
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(16, 256);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(88, 16);
			this.label10.TabIndex = 24;
			this.label10.Text = " Mandatory  field";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 256);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(8, 8);
			this.label11.TabIndex = 23;
			this.label11.Text = "* ";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(256, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(8, 8);
			this.label7.TabIndex = 15;
			this.label7.Text = "*";
			// 
			// m_txtCity
			// 
			this.m_txtCity.Location = new System.Drawing.Point(128, 152);
			this.m_txtCity.Name = "m_txtCity";
			this.m_txtCity.Size = new System.Drawing.Size(128, 20);
			this.m_txtCity.TabIndex = 9;
			this.m_txtCity.Text = "";
			this.m_txtCity.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtCity_Validating);
			// 
			// m_lblPin
			// 
			this.m_lblPin.Location = new System.Drawing.Point(296, 152);
			this.m_lblPin.Name = "m_lblPin";
			this.m_lblPin.Size = new System.Drawing.Size(64, 16);
			this.m_lblPin.TabIndex = 11;
			this.m_lblPin.Text = "PinCode:";
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(24, 152);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.Size = new System.Drawing.Size(64, 16);
			this.m_lblCity.TabIndex = 10;
			this.m_lblCity.Text = "City:";
			// 
			// m_txtMiddleName
			// 
			this.m_txtMiddleName.Location = new System.Drawing.Point(368, 24);
			this.m_txtMiddleName.Name = "m_txtMiddleName";
			this.m_txtMiddleName.Size = new System.Drawing.Size(128, 20);
			this.m_txtMiddleName.TabIndex = 5;
			this.m_txtMiddleName.Text = "";
			this.m_txtMiddleName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtMiddleName_Validating);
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
			this.m_txtFName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtFName.Location = new System.Drawing.Point(128, 24);
			this.m_txtFName.Name = "m_txtFName";
			this.m_txtFName.Size = new System.Drawing.Size(128, 20);
			this.m_txtFName.TabIndex = 4;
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
			// m_lblAddress1
			// 
			this.m_lblAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress1.Location = new System.Drawing.Point(24, 88);
			this.m_lblAddress1.Name = "m_lblAddress1";
			this.m_lblAddress1.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress1.TabIndex = 0;
			this.m_lblAddress1.Text = "Mailing Address 1:";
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
			this.m_txtLName.TabIndex = 6;
			this.m_txtLName.Text = "";
			this.m_txtLName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtLName_Validating);
			// 
			// m_txtEmaiID
			// 
			this.m_txtEmaiID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtEmaiID.Location = new System.Drawing.Point(128, 216);
			this.m_txtEmaiID.Name = "m_txtEmaiID";
			this.m_txtEmaiID.Size = new System.Drawing.Size(128, 20);
			this.m_txtEmaiID.TabIndex = 13;
			this.m_txtEmaiID.Text = "";
			this.m_txtEmaiID.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtEmaiID_Validating_1);
			// 
			// m_txtTelephone
			// 
			this.m_txtTelephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtTelephone.Location = new System.Drawing.Point(128, 184);
			this.m_txtTelephone.Name = "m_txtTelephone";
			this.m_txtTelephone.Size = new System.Drawing.Size(128, 20);
			this.m_txtTelephone.TabIndex = 11;
			this.m_txtTelephone.Text = "";
			this.m_txtTelephone.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtTelephone_Validating);
			// 
			// m_txtAddress1
			// 
			this.m_txtAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress1.Location = new System.Drawing.Point(128, 88);
			this.m_txtAddress1.Name = "m_txtAddress1";
			this.m_txtAddress1.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress1.TabIndex = 7;
			this.m_txtAddress1.Text = "";
			this.m_txtAddress1.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress_Validating);
			// 
			// m_lblAddress2
			// 
			this.m_lblAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAddress2.Location = new System.Drawing.Point(24, 120);
			this.m_lblAddress2.Name = "m_lblAddress2";
			this.m_lblAddress2.Size = new System.Drawing.Size(98, 16);
			this.m_lblAddress2.TabIndex = 0;
			this.m_lblAddress2.Text = "Mailing Address 2:";
			// 
			// m_txtAddress2
			// 
			this.m_txtAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtAddress2.Location = new System.Drawing.Point(128, 120);
			this.m_txtAddress2.Name = "m_txtAddress2";
			this.m_txtAddress2.Size = new System.Drawing.Size(376, 20);
			this.m_txtAddress2.TabIndex = 8;
			this.m_txtAddress2.Text = "";
			this.m_txtAddress2.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtAddress2_Validating);
			// 
			// m_txtPin
			// 
			this.m_txtPin.Location = new System.Drawing.Point(376, 152);
			this.m_txtPin.Name = "m_txtPin";
			this.m_txtPin.Size = new System.Drawing.Size(128, 20);
			this.m_txtPin.TabIndex = 10;
			this.m_txtPin.Text = "";
			this.m_txtPin.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtPin_Validating);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(296, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Mobile Phone:";
			// 
			// m_txtMobileNo
			// 
			this.m_txtMobileNo.Location = new System.Drawing.Point(376, 184);
			this.m_txtMobileNo.Name = "m_txtMobileNo";
			this.m_txtMobileNo.Size = new System.Drawing.Size(128, 20);
			this.m_txtMobileNo.TabIndex = 12;
			this.m_txtMobileNo.Text = "";
			this.m_txtMobileNo.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtMobileNo_Validating);
			// 
			// m_tabPageRole
			// 
			this.m_tabPageRole.Controls.Add(this.m_nudAutoLogOffTimer);
            this.m_tabPageRole.Controls.Add(this.label23);
            this.m_tabPageRole.Controls.Add(this.label12);
			this.m_tabPageRole.Controls.Add(this.label13);
			this.m_tabPageRole.Controls.Add(this.label8);
			this.m_tabPageRole.Controls.Add(this.m_listPreviliges);
			this.m_tabPageRole.Controls.Add(this.m_lblRole);
			this.m_tabPageRole.Controls.Add(this.m_lblPrivilege);
			this.m_tabPageRole.Controls.Add(this.m_combRole);
			this.m_tabPageRole.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageRole.Name = "m_tabPageRole";
			this.m_tabPageRole.Size = new System.Drawing.Size(520, 278);
			this.m_tabPageRole.TabIndex = 1;
			this.m_tabPageRole.Text = this.m_strRole + " Information";
			this.m_tabPageRole.Visible = false;

            // 
            // m_nudAutoLogOffTimer
            // 
            this.m_nudAutoLogOffTimer.Location = new System.Drawing.Point(144, 168);
            this.m_nudAutoLogOffTimer.Name = "m_nudAutoLogOffTimer";
            this.m_nudAutoLogOffTimer.Size = new System.Drawing.Size(56, 20);
            this.m_nudAutoLogOffTimer.TabIndex = 29;
            this.m_nudAutoLogOffTimer.TabStop = false;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 168);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(136, 23);
            this.label23.TabIndex = 25;
            this.label23.Text = "AutoLogOff Timer (Mins) :";
            
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(16, 256);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(88, 16);
			this.label12.TabIndex = 24;
			this.label12.Text = " Mandatory  field";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(8, 256);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(8, 8);
			this.label13.TabIndex = 23;
			this.label13.Text = "* ";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(376, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(8, 8);
			this.label8.TabIndex = 15;
			this.label8.Text = "*";
			// 
			// m_listPreviliges
			// 
			this.m_listPreviliges.CausesValidation = false;			
			this.m_listPreviliges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listPreviliges.Location = new System.Drawing.Point(144, 72);
			this.m_listPreviliges.Name = "m_listPreviliges";
			this.m_listPreviliges.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.m_listPreviliges.Size = new System.Drawing.Size(232, 79);
			this.m_listPreviliges.TabIndex = 16;
			this.m_listPreviliges.BackColor = this.BackColor;
			this.m_listPreviliges.Enabled=false;
			this.m_listPreviliges.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_listPreviliges_ItemCheck);
			// 
			// m_lblRole
			// 
			this.m_lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblRole.Location = new System.Drawing.Point(24, 32);
			this.m_lblRole.Name = "m_lblRole";
			this.m_lblRole.Size = new System.Drawing.Size(40, 16);
			this.m_lblRole.TabIndex = 0;
			this.m_lblRole.Text = this.m_strRole+" :";
            this.m_lblRole.AutoSize = true;
			// 
			// m_lblPrivilege
			// 
			this.m_lblPrivilege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblPrivilege.Location = new System.Drawing.Point(24, 72);
			this.m_lblPrivilege.Name = "m_lblPrivilege";
			this.m_lblPrivilege.Size = new System.Drawing.Size(64, 16);
			this.m_lblPrivilege.TabIndex = 0;
			this.m_lblPrivilege.Text = this.m_strPrivilege+" :";
            this.m_lblPrivilege.AutoSize = true;
			// 
			// m_combRole
			// 
			this.m_combRole.CausesValidation = false;
			this.m_combRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_combRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_combRole.Location = new System.Drawing.Point(144, 32);
			this.m_combRole.Name = "m_combRole";
			this.m_combRole.Size = new System.Drawing.Size(232, 21);
			this.m_combRole.TabIndex = 15;
			this.m_combRole.SelectedIndexChanged += new System.EventHandler(this.m_combRole_SelectedIndexChanged);
			// 
			// UMNewUserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 427);
			this.Name = "UMNewUserForm";
			this.Load += new System.EventHandler(this.UMNewUserForm_Load);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtLName_Validating);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMNewUserForm_HelpRequested);
			this.m_gpDispRole.ResumeLayout(false);
			this.m_tabNewUser.ResumeLayout(false);
			this.m_tabPageLogin.ResumeLayout(false);
			this.m_tabPageUser.ResumeLayout(false);
			this.m_tabPageRole.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_nudAutoLogOffTimer)).EndInit();
		}
		#endregion

		/// <summary>
		/// Function called on Load of the form for filling information.
		/// </summary>
		private void UMNewUserForm_Load(object sender, System.EventArgs e)
		{
			// A null MdiParent gives a null m_parentForm, and the next line then throws. A parent
			// of any other type throws on this cast.
			m_parentForm = (UMMainForm) MdiParent;
            // The auto log-off label and spinner are shown only when the parent asks for them.
            // Save still reads the spinner's value when they are hidden.
            if (m_parentForm.m_blnIsAutoLogOffNeeded)
            {
                label23.Visible = true;
                m_nudAutoLogOffTimer.Visible = true;
            }
            else
            {
                label23.Visible = false;
                m_nudAutoLogOffTimer.Visible = false;
            }
            
            string strErrString = string.Empty;
			// The lists are emptied before FillInfo refills them. FillInfo clears the list and the
			// combo itself, but m_arrRoleId is cleared only here.
			m_listPreviliges.Items.Clear();
			m_combRole.Items.Clear();
			m_arrRoleId.Clear();
			
			// A nonzero result shows the exception text that FillInfo put in strErrString, and the
			// form still opens.
			if(FillInfo(ref strErrString) != UM_SUCCESS)
			{
				MessageBox.Show(strErrString);
			}
			m_txtLogin.Focus();
		}
		
		/// <summary>
		/// This function is called on click of m_btnClose.
		/// </summary>
		/// <param name="sender">Object which generates event.</param>
		/// <param name="e">Event arguments</param>		
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			// Close asks for no confirmation. It hands control back to the parent with an empty
			// string, the same call a successful save makes.
			m_parentForm = (UMMainForm) MdiParent;
			m_parentForm.m_SaveUserNew_Click(string.Empty);
		}

		/// <summary>
		/// This function is for performing all AddNewClicked button events.
		/// </summary>
		/// <param name="ErrorString">String contructed for error information.</param>
		/// <returns>SUCCESS or Error Code.</returns>
		public int AddNewClicked(string ErrorString)
		{
			// Resets the form for another entry: every text box is emptied, the lists are rebuilt
			// from the parent's tables, panel1 is hidden and the login tab is shown. It returns 0
			// on both paths, so a failed refill is reported only by its message box.
			string strErrString = string.Empty;

			// Clears all thirteen text boxes; the auto log-off spinner keeps its value.
			m_txtLogin.Text = m_txtPassword.Text = m_txtConfirmPassword.Text = 
				m_txtFName.Text = m_txtMiddleName.Text = m_txtLName.Text = 
				m_txtAddress1.Text = m_txtAddress2.Text =  m_txtEmaiID.Text = 
				m_txtMobileNo.Text = m_txtTelephone.Text = m_txtCity.Text = m_txtPin.Text = string.Empty;
			if(FillInfo(ref strErrString) != UM_SUCCESS)
			{
				MessageBox.Show(strErrString);
				return 0;
			}
			panel1.Hide();
			m_tabNewUser.SelectedTab = m_tabPageLogin;
			m_txtLogin.Focus();
			return 0;
		}

		/// <summary>
		/// This function is for filling the controls with required values.
		/// It queries all the Roles from Role Hash and fills in the Combo Role.
		/// It queries all the Previliges from Previlige Hash and fills in the checked list box.
		/// </summary>
		/// <param name="ErrString">String constructed for Error information.</param>
		/// <returns>SUCCESS or Error Code.</returns>
		private int FillInfo(ref string ErrString)
		{	
			// Reassigns m_parentForm from MdiParent, so the lookups below use whichever parent is
			// current when this runs.
			m_parentForm = (UMMainForm) MdiParent;
			stNameIdInfo objNameIDInfo;

			// Only nine boxes are cleared here. Middle name, mobile, city and PIN keep their text;
			// AddNewClicked clears those four itself before calling this.
			m_txtAddress1.Text = m_txtEmaiID.Text = m_txtFName.Text = m_txtLName.Text = 
			m_txtLogin.Text = m_txtPassword.Text = m_txtTelephone.Text = m_txtAddress2.Text = 
			m_txtConfirmPassword.Text = string.Empty;

			m_listPreviliges.Items.Clear();
			m_combRole.Items.Clear();

			try
			{
				CRoleInfo		objRInfo;
				objRInfo = new CRoleInfo();
				// The combo is filled in the hash table's enumeration order, not sorted. GetRoleId
				// later maps an entry back to its id by name, so this order does not matter for
				// saving.
				IDictionaryEnumerator m_RoleDicEnum = m_parentForm.m_RolesHash.GetEnumerator();
				while (m_RoleDicEnum.MoveNext())
				{
					objRInfo = (CRoleInfo) m_RoleDicEnum.Value;
					
					objNameIDInfo = new stNameIdInfo();
					objNameIDInfo.iEntityId = objRInfo.stRoleName.iEntityId;
					objNameIDInfo.bstrEntityName = objRInfo.stRoleName.bstrEntityName;
					
					m_arrRoleId.Add(objNameIDInfo);
					
					m_combRole.Items.Add(objRInfo.stRoleName.bstrEntityName);
				}

				// The privilege list is filled the same way, by name only. GetPriviligeId recovers
				// an item's id by finding a privilege with that name.
				CPrvlgInfo    objPInfo;
				objPInfo = new CPrvlgInfo();
				IDictionaryEnumerator m_PriviligeDicEnum = m_parentForm.m_PriviligesHash.GetEnumerator();				
				while(m_PriviligeDicEnum.MoveNext())
				{
					objPInfo = (CPrvlgInfo) m_PriviligeDicEnum.Value;
					
					objNameIDInfo = new stNameIdInfo();
					objNameIDInfo.iEntityId = objPInfo.stPrvlgNameID.iEntityId;
					objNameIDInfo.bstrEntityName = objPInfo.stPrvlgNameID.bstrEntityName;
					
					m_listPreviliges.Items.Add(objPInfo.stPrvlgNameID.bstrEntityName);
				}
				// With CheckOnClick set, a single click toggles an item instead of first selecting
				// it.
				m_listPreviliges.CheckOnClick = true;

				CGroupInfo	objGInfo;
				objGInfo = new CGroupInfo();
				IDictionaryEnumerator m_GroupDicEnum = m_parentForm.m_GroupsHash.GetEnumerator();
				while (m_GroupDicEnum.MoveNext())
				{
					objGInfo = (CGroupInfo) m_GroupDicEnum.Value;
				}
			}
			catch (Exception e)
			{
				// Any exception stops the fill: its details go to the error fields, the full text
				// goes to ErrString and -1 is returned. The combo reset below is then skipped.
				m_errMsg = e.Message; 
				m_errSource = e.Source; 
				m_errstrackTrace = e.StackTrace;
				ErrString = e.ToString();
				return -1;
			}
			// Leaves no role chosen, so Save's first check makes the user pick one.
			// m_combRole_SelectedIndexChanged returns at once for the -1 index.
			m_combRole.Text = "Select";
			m_combRole.SelectedIndex = -1;
			return 0;
		}

		/// <summary>
		/// This function is called on click of m_btnSave.
		/// It collects the information from GUI and calls Add New User function.
		/// If adding is successfull it informs to parent for enabling/disabling buttons..
		/// </summary>
		/// <param name="sender">Object which generates event.</param>
		/// <param name="e">Event arguments</param>		
		private void m_btnSave_Click(object sender, System.EventArgs e)
		{
			// Runs its checks in a fixed order and stops at the first failure, switching to that
			// field's tab, showing a message and focusing the field. The order is: role; login
			// blank, then already taken; password blank, over 75, then under 8; confirm password
			// blank; first name; last name; password match. Nothing goes to the server until all
			// of them pass.
			int iCount;
			string strPrivilege = string.Empty;
			stUserInfo objUInfo = new stUserInfo();

			int intSelectedInfo = m_combRole.SelectedIndex;
			if(intSelectedInfo == -1)
			{
                m_tabNewUser.SelectedTab = m_tabPageRole;
				MessageBox.Show("Please select the "+m_strRole+" for new user.", "New "+m_strUser);
				m_combRole.Focus();
				return;
			}

			// The blank tests trim, so a login made only of spaces counts as empty.
			if(m_txtLogin.Text.Trim().Length == 0)
			{
                m_tabNewUser.SelectedTab = m_tabPageLogin;
				MessageBox.Show("Please enter login name.", "New " + m_strUser);
				m_txtLogin.Focus();
				return;
			}			
            //Check if the user exist already
            ArrayList m_arrExistingUsers = GlobalMethods.GetAllUsers();
            // The second test compares upper-cased names, so "Admin" is rejected when "ADMIN"
            // exists. The typed login is trimmed for this comparison but is stored untrimmed
            // below.
            foreach (User objuser in m_arrExistingUsers)
            {
                if (objuser.LoginName.Equals(m_txtLogin.Text.Trim()) || objuser.LoginName.ToUpper().Equals(m_txtLogin.Text.Trim().ToUpper()))
                {
                    MessageBox.Show("The Login name already exist. Please give a new Login name", "New " + m_strUser);
                    m_tabNewUser.SelectedTab = m_tabPageLogin;
                    m_txtLogin.Focus();
                    return;
                }
            }
			if(m_txtPassword.Text.Trim().Length == 0)
			{
                m_tabNewUser.SelectedTab = m_tabPageLogin;
				MessageBox.Show("Please enter password.", "New " + m_strUser);
				m_txtPassword.Focus();
				return;
			}
            // These length checks use the untrimmed text, while the blank check above trims. Seven
            // spaces followed by one letter has length 8 and passes the minimum.
            if (m_txtPassword.Text.Length > MAX_STRING)
            {
                m_tabNewUser.SelectedTab = m_tabPageLogin;
                MessageBox.Show("Maximum password length is " + MAX_STRING.ToString(), "New " + m_strUser);
                m_txtPassword.Focus();
                return;
            }
            if (m_txtPassword.Text.Length < MIN_STRING)
            {
                m_tabNewUser.SelectedTab = m_tabPageLogin;
                MessageBox.Show("Minimum password length is " + MIN_STRING.ToString(), "New " + m_strUser);
                m_txtPassword.Focus();
                return;
            }

			if(m_txtConfirmPassword.Text.Trim().Length == 0)
			{
                m_tabNewUser.SelectedTab = m_tabPageLogin;
				MessageBox.Show("Please enter confirm password.", "New " + m_strUser);
				m_txtConfirmPassword.Focus();
				return;
			}
            if (m_txtFName.Text.Trim().Length == 0)
            {
                m_tabNewUser.SelectedTab = m_tabPageUser;
                MessageBox.Show("Please enter first name.", "New " + m_strUser);
                m_txtFName.Focus();
                return;
            } 
            if (m_txtLName.Text.Trim().Length == 0)
            {
                m_tabNewUser.SelectedTab = m_tabPageUser;
                MessageBox.Show("Please enter Last name.", "New " + m_strUser);
                m_txtLName.Focus();
                return;
            } 
            // Both sides are trimmed, so "secret12" and "secret12 " match. On a mismatch both
            // boxes are emptied and the password box gets focus.
            if (!m_txtPassword.Text.Trim().Equals(m_txtConfirmPassword.Text.Trim()))
			{
                m_tabNewUser.SelectedTab = m_tabPageLogin;
				MessageBox.Show("The password and Confirm password does not match. Please fill the password and Confirm Password fields", "New " + m_strUser);
				m_txtPassword.Text = m_txtConfirmPassword.Text = string.Empty;
				m_txtPassword.Focus();
				return;
			}
			for(iCount=0; iCount<m_listPreviliges.CheckedItems.Count; iCount++)
			{
				strPrivilege = strPrivilege + m_listPreviliges.CheckedItems[iCount].ToString() + " ";
			}
			objUInfo.bstrFirstName = m_txtFName.Text;
			objUInfo.bstrLastName = m_txtLName.Text;
			objUInfo.bstrEmailId = m_txtEmaiID.Text;
			// Every field goes to the server exactly as typed, untrimmed.
			objUInfo.bstrLoginName = m_txtLogin.Text;
			objUInfo.bstrPassword = m_txtPassword.Text;
			objUInfo.bstrPhoneNo = m_txtTelephone.Text;
			objUInfo.bstrAddress1 = m_txtAddress1.Text;
			objUInfo.bstrAddress2 = m_txtAddress2.Text;
			objUInfo.bstrMiddleName = m_txtMiddleName.Text;
			objUInfo.bstrMobileNo = m_txtMobileNo.Text;
			objUInfo.bstrCity = m_txtCity.Text;
			objUInfo.bstrZipCode = m_txtPin.Text;
			// The login date is the current local time, formatted with the current culture's
			// default pattern.
			objUInfo.bstrLoginDate = System.DateTime.Now.ToString();
			objUInfo.blnIsLocked = false;
			objUInfo.blnIsChangePassword = false;
			objUInfo.iInvalidLoginCount = 0;
            // The spinner's text is converted even when the spinner is hidden. The designer sets
            // no Minimum or Maximum, so NumericUpDown's defaults of 0 to 100 bound it.
            objUInfo.iAutoLogOffTimer = Convert.ToUInt32(m_nudAutoLogOffTimer.Text);
			stContradictingPrivilegeInfo[]	UConflictingInfo = null;
			stContradictingPrivilegeInfo[]	ContradictingPrivs = null;
			stNameIdInfo[]		strPrivID = null;
			

			// The role index and id are checked again. A missing id (-1 from GetRoleId) ends the
			// save with no message.
			int intRole = m_combRole.SelectedIndex;
			if(intRole<0)
			{
				return;
			}
		
			int iNum = GetRoleId(intRole);
		
			if(iNum==-1)
			{
				return;
			}
			uint uintRoleID = Convert.ToUInt32(iNum);
			
			// After this loop objGInfo holds the last group the enumeration yields, and the user
			// is added to that group only. With an empty table it stays the new empty CGroupInfo.
			CGroupInfo		objGInfo;
			objGInfo = new CGroupInfo();
			IDictionaryEnumerator m_GroupDicEnum = m_parentForm.m_GroupsHash.GetEnumerator();
			while (m_GroupDicEnum.MoveNext())
			{
				objGInfo = (CGroupInfo) m_GroupDicEnum.Value;
			}
			try
			{
				// The steps run in order, and any false result ends the save with no message and
				// leaves the form open. Steps already done on the server are not reversed here.
				// The new user's id is read from objUInfo, which CreateUser receives by ref.
				if(m_objServerHandler.CreateUser(ref objUInfo) == false)
				{
					return;
				}
			
				if(m_objServerHandler.AssociateRoletoUser(uintRoleID,objUInfo.iEntityId,ref ContradictingPrivs,ref UConflictingInfo) == false)
				{
					return;
				}
			
				if(m_objServerHandler.AssociateUsertoGroup(objUInfo.iEntityId,objGInfo.stGroupName.iEntityId,ref ContradictingPrivs,ref UConflictingInfo) == false)
				{
					return;
				}
			
				int i = new int();
				// Only checked privileges outside the chosen role are granted directly; the role's
				// own privileges come with the role. For example, if the role has A and B and the
				// user has A and C checked, only C is associated. GetItemChecked also counts
				// Indeterminate items, but those are role privileges, so PriviliegInRole skips
				// them.
				for(i=0;i<m_listPreviliges.Items.Count;i++)
				{
					if(PriviliegInRole(GetPriviligeId(i),Convert.ToInt32(uintRoleID)) == false)
					{
						if(m_listPreviliges.GetItemChecked(i) == true)
						{
							if(m_objServerHandler.AssociatePrivilege(HCM_ENTITY_TYPE.HCM_USER,objUInfo.iEntityId,Convert.ToUInt32(GetPriviligeId(i)),ref strPrivID,ref UConflictingInfo) == false)
							{
								return;
							}
						}
					}
				}
			}
			catch(Exception objExec)
			{
				// Any exception from the server calls is shown with its full details, and the form
				// stays open.
				MessageBox.Show("Error In Creating the User"+objExec.ToString(),"New "+m_strUser);
				return;
			}
			// Success hands control back to the parent in the same way as Close.
			m_parentForm = (UMMainForm) MdiParent;
			m_parentForm.m_SaveUserNew_Click(string.Empty);
		}	

		/// <summary>
		/// This function is called on PBE of m_txtFName.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtFName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Empty fields are not checked. On failure the move is cancelled, focus returns to the
			// box and its text is cleared, so the user must retype it. The other text-box handlers
			// repeat this pattern.
			if(m_txtFName.Text.Length > 0)
				if(Check(m_txtFName.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtFName.Focus();
					m_txtFName.SelectAll();
					m_txtFName.Clear();
				}	
		}

		/// <summary>
		/// This function is called on PBE of m_txtEmailID.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtEmaiID_Validating_1(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Same 75-character limit and clearing as the first name box.
			if(m_txtEmaiID.Text.Length > 0)
				if(Check(m_txtEmaiID.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtEmaiID.Focus();
					m_txtEmaiID.SelectAll();
					m_txtEmaiID.Clear();
				}	
		}

		/// <summary>
		/// This function is called on PBE of m_txtLName.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtLName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This handler is also attached to the form's own Validating event, so it runs when
			// the form validates as well as when the last-name box is left.
			if(m_txtLName.Text.Length > 0)
				if(Check(m_txtLName.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtLName.Focus();
					m_txtLName.SelectAll();
					m_txtLName.Clear();
				}	
		}

		/// <summary>
		/// This function is called on PBE of m_txtAddress.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The first address line gets the same 75-character limit.
			if(m_txtAddress1.Text.Length > 0)
				if(Check(m_txtAddress1.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtAddress1.Focus();
					m_txtAddress1.SelectAll();
					m_txtAddress1.Clear();
				}	
		}

		/// <summary>
		/// This function is called on PBE of m_txtTelephone.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtTelephone_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The telephone box is checked only against the 75-character limit.
			if(m_txtTelephone.Text.Length > 0)
				if(Check(m_txtTelephone.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtTelephone.Focus();
					m_txtTelephone.SelectAll();
					m_txtTelephone.Clear();
				}	
		}

		/// <summary>
		/// This function is called on PBE of m_txtLogin.
		/// It validates the entered value for the Maximum limit and the allowed characters of the login field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtLogin_Validating_1(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Length is checked first on the trimmed text. The untrimmed text must then pass
			// ValidateUserName. Either failure cancels the move and clears the box.
			if(m_txtLogin.Text.Length > 0)
            {
                if (Check(m_txtLogin.Text, MAX_STRING, 1) == false)
                {
                    e.Cancel = true;
                    m_tabPageLogin.Focus();
                    m_txtLogin.Focus();
                    m_txtLogin.SelectAll();
                    m_txtLogin.Clear();
                }
                else
                {
                    //Check that the User name should not start with a Numeric Character
                    if (!ValidateUserName(m_txtLogin.Text))
                    {
                        
                        MessageBox.Show("Enter valid login name. Login name should not \n\t 1. start with numerical character \n\t 2. contain special character", "New " + m_strUser);
                        e.Cancel = true;
                        m_tabPageLogin.Focus();
                        m_txtLogin.Focus();
                        m_txtLogin.SelectAll();
                        m_txtLogin.Clear();

                    }
                }
            }
		}

        /// <summary>
        /// This method Validates the user name. 
        /// Username should not start with a numeric character
        /// Also it should not contain any special character
        /// </summary>
        /// <param name="strUserName">Contains the user name to be validated</param>
        /// <returns>False-  if user name does not satisfy this criteria. True other wise</returns>
        private bool ValidateUserName(string strUserName)
        {
            // Starts false, so an exception from the regex gives an invalid result.
            bool blnIsValid = false;
            try
            {
                // The first character must be a letter or an underscore, and the rest may be
                // letters, digits, underscores or whitespace. "john_doe 2" passes. "2john" and
                // "a-b" fail, and a leading space also fails because it is not an allowed first
                // character.
                Regex objRegex = new Regex(@"^[A-Za-z_][A-Za-z0-9_\s]*$");
                Match m_Match = objRegex.Match(strUserName);
                blnIsValid = m_Match.Success;
            }
            catch (Exception)
            {
            }
            return blnIsValid;
        }
		/// <summary>
		/// This function is called on PBE of m_txtPassword.
		/// It validates the entered value for Minimum and Maximum limits of the password field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtPassword_Validating_1(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Both limits apply here. MaxLength 75 already caps typed input, so in practice the
			// minimum of 8 is the check that fails. Check trims first, so "abcdefg " is measured
			// as 7 and rejected.
			if(m_txtPassword.Text.Length > 0)
				if((Check(m_txtPassword.Text,MAX_STRING,1) == false) || (Check(m_txtPassword.Text,MIN_STRING,2) == false))
				{
					e.Cancel = true;
					m_tabPageLogin.Focus();
					m_txtPassword.Focus();
					m_txtPassword.SelectAll();
					m_txtPassword.Clear();
				}		
		}
						
		/// <summary>
		/// This function called from the Validating event of various text boxes.
		/// It calls Check_MINMAXLimit() function based on the Min or Max Flag.
		/// </summary>
		/// <param name="str">The string to be checked for its limit.</param>
		/// <param name="len">The Minimum Length or Maximum Length to check the 'str' against.</param>
		/// <param name="intMinMax">Max flag(=1) or Min flag(=2).</param>
		/// <returns>true or false.</returns>
		private bool Check(string str, int len,int intMinMax)
		{
			// Trimming happens before both the cancel test and the length test, so surrounding
			// spaces never count.
			str = str.Trim(); 
			// While the pointer is over Close, every value passes with no message.
			if(m_blnCancelClicked == true)
				return true;
			
			// With an intMinMax other than 1 or 2, Check_MINMAXLimit returns false. Neither branch
			// below matches, so execution falls through and true is returned with no message.
			if(Check_MINMAXLimit(str,len,intMinMax) == false)
			{
				if(intMinMax==1)
				{
					MessageBox.Show("Entered value is out of range.Maximum string length allowed is "+len.ToString(),"New "+m_strUser);
					return false;
				}
				else if(intMinMax==2)
				{						 
					MessageBox.Show("Entered value is out of range.Minimum string length allowed is "+len.ToString(),"New "+m_strUser);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This function called from the Check() function.
		/// It checks for the entered value with the min or max length.
		/// </summary>
		/// <param name="str">The string to be checked for its limit.</param>
		/// <param name="len">The Minimum Length or Maximum Length to check the 'str' against.</param> 
		/// <param name="intMinMax">Max flag(=1) or Min flag(=2).</param>
		/// <returns>true or false.</returns>
		private bool Check_MINMAXLimit(string str,int len,int intMinMax)
		{
			// Flag 1 fails only when the text is longer than len. With len 75, 76 characters fail
			// and 75 pass.
			if(intMinMax == 1)
			{
				if(str.Length > len)
					return false;
				else
					return true;
			}
			// Flag 2 fails only when the text is shorter than len. With len 8, 7 characters fail
			// and 8 pass.
			if(intMinMax == 2)
			{
				if(str.Length < len)
					return false;
				else
					return true;
			}
			return false;
		}	
		
		private void m_btnClose_MouseEnter(object sender, EventArgs e)
		{
			m_blnCancelClicked = true;
		}

		private void m_btnClose_MouseLeave(object sender, EventArgs e)
		{
			m_blnCancelClicked = false;
		}

		/// <summary>
		/// This function called on ItemCheck for m_listPreviliges.
		/// It makes the checkstate to Indetiminate for the privileges of a role selected.
		/// </summary>
		/// <param name="sender">Object which generated the event.</param>
		/// <param name="e">ItemCheck event arguments.</param>		
		private void m_listPreviliges_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Runs for every check-state change, including those made by SetItemCheckState in
			// m_combRole_SelectedIndexChanged. Any change to an item that belongs to the selected
			// role is replaced by Indeterminate. While that role is chosen, its privileges can
			// therefore be neither unchecked nor shown as plainly checked.
			if(m_combRole.SelectedIndex < 0)
			{
				return;
			}
		
			int iNum = GetRoleId(m_combRole.SelectedIndex);
		
			if(iNum==-1)
			{
				return;
			}
			CRoleInfo		objRInfo;
			objRInfo = new CRoleInfo();
			// The role is looked up in m_RolesHash with its int id as the key.
			objRInfo = (CRoleInfo) m_parentForm.m_RolesHash[iNum];
			
			for(int i=0;i<m_parentForm.GetCount(objRInfo.arrPrivileges);i++)
			{
				if(GetPriviligeId(e.Index)==objRInfo.arrPrivileges[i].iEntityId)
				{
					e.NewValue=CheckState.Indeterminate;
				}
			}
		}

		/// <summary>
		/// This function is called on SelectedIndexChanged event for m_combRole.
		/// It keeps on getting the privileges associated with the role and sets those Items checkstate to true.
		/// </summary>
		/// <param name="sender">Object which generated the event.</param>
		/// <param name="e">Event Arguments.</param>		
		private void m_combRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no role there is nothing to mark; this also covers the -1 index set by
			// FillInfo.
			if(m_combRole.SelectedIndex < 0)
			{
				return;
			}
			
			m_parentForm = (UMMainForm) MdiParent;
			int iCount,iTotalCount;
			CRoleInfo		objRInfo;
			objRInfo = new CRoleInfo();

			int iNum = GetRoleId(m_combRole.SelectedIndex);
		
			if(iNum==-1)
			{
				return;
			}

			objRInfo = (CRoleInfo) m_parentForm.m_RolesHash[iNum];

			iTotalCount = m_parentForm.GetCount(objRInfo.arrPrivileges);

			int iIndex=-1;
			try
			{
				// ItemCheck already sees the new role as selected, so this reset turns the new
				// role's privileges Indeterminate instead of Unchecked, and every other item
				// Unchecked.
				for(iCount=0;iCount<m_listPreviliges.Items.Count;iCount++)
				{
					m_listPreviliges.SetItemCheckState(iCount, CheckState.Unchecked);
				}
			

				// The loop runs over list positions, so a role's privileges are read only up to
				// the list's item count. With 5 items and 7 role privileges, at most the first 5
				// are marked.
				for(iCount=0;iCount<m_listPreviliges.Items.Count;iCount++)
				{
					// arrPrivileges is indexed only at positions below the role's privilege count.
					// Items are matched by name through FindStringExact, which returns the first item
					// whose whole text equals that name.
					if(iCount < iTotalCount)
					{
						// A role privilege whose name is not in the list gives -1 and is skipped.
						// Setting Checked goes through ItemCheck, which turns the item
						// Indeterminate.
						if((iIndex = m_listPreviliges.FindStringExact(objRInfo.arrPrivileges[iCount].bstrEntityName))>=0)
						{
							m_listPreviliges.SetItemCheckState(iIndex, CheckState.Checked);
						}
					} 
				}
			}
			catch(Exception e1)
			{
				// A failure is stored and shown, and the list keeps the states that were set
				// before the exception.
				m_errMsg = e1.Message; 
				m_errSource = e1.Source; 
				m_errstrackTrace = e1.StackTrace;
				MessageBox.Show(e1.ToString());
			}
		}

		/// <summary>
		/// This function gets RoleId from the Selected Index.
		/// </summary>
		/// <param name="SelectedIndex">The selected Index of the row.</param>
		/// <returns>RoleId.</returns>
		private int GetRoleId(int SelectedIndex)
		{
			CRoleInfo		objRInfo;
			// Maps a combo position to a role id by finding the first role whose name equals that
			// entry's text, and returns -1 when none matches. An index outside the combo's items
			// throws, so callers pass a non-negative SelectedIndex.
			IDictionaryEnumerator m_RoleDicEnum = m_parentForm.m_RolesHash.GetEnumerator();
			while (m_RoleDicEnum.MoveNext())
			{
				objRInfo = (CRoleInfo) m_RoleDicEnum.Value;
				if(objRInfo.stRoleName.bstrEntityName.Equals(m_combRole.Items[SelectedIndex].ToString()))
				{
					return Convert.ToInt32(objRInfo.stRoleName.iEntityId);
				}
			}
			return -1;						
		}
		


		/// <summary>
		/// This function gets Privilege ID from the SelectedIndex.
		/// </summary>
		/// <param name="SelectedIndex">Selected index of the listbox.</param>
		/// <returns>PrivilegeId.</returns>
		private int GetPriviligeId(int SelectedIndex)
		{
			CPrvlgInfo		objPInfo;
			objPInfo = new CPrvlgInfo();
			// Uses the same name match for privilege list positions, and returns -1 when no
			// privilege has that item's name.
			IDictionaryEnumerator m_PriviligeDicEnum = m_parentForm.m_PriviligesHash.GetEnumerator();				
			while(m_PriviligeDicEnum.MoveNext())
			{
				objPInfo = (CPrvlgInfo) m_PriviligeDicEnum.Value;
				if(objPInfo.stPrvlgNameID.bstrEntityName.Equals(m_listPreviliges.Items[SelectedIndex].ToString()))
				{
					return Convert.ToInt32(objPInfo.stPrvlgNameID.iEntityId);
				}
			}
			return -1;			
		}

		/// <summary>
		/// This function checks whether the privilieg is in the Role Information or not.
		/// </summary>
		/// <param name="iPriviligeID">PrviligeID</param>
		/// <param name="uintRoleID">The RoleID</param>
		/// <returns>True or False.</returns>
		private bool PriviliegInRole(int iPriviligeID,int uintRoleID)
		{
			CRoleInfo		objRInfo;
			objRInfo = new CRoleInfo();
			// Looks the role up by its id key. Returns true as soon as one of its privileges has
			// the given id, and false when none does.
			objRInfo = (CRoleInfo) m_parentForm.m_RolesHash[uintRoleID];
		
			for(int i=0;i<m_parentForm.GetCount(objRInfo.arrPrivileges);i++)
			{
				if(objRInfo.arrPrivileges[i].iEntityId == iPriviligeID)
				{
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// This function is called on PBE of m_txtConfirmPassword.
		/// It validates the entered value for Minimum and Maximum limits of the password field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtConfirmPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Same two limits as the password box. Whether it matches the password is checked only
			// in Save.
			if(m_txtConfirmPassword.Text.Length > 0)
				if((Check(m_txtConfirmPassword.Text,MAX_STRING,1) == false) || (Check(m_txtConfirmPassword.Text,MIN_STRING,2) == false))
				{
					e.Cancel = true;
					m_tabPageLogin.Focus();
					m_txtConfirmPassword.Focus();
					m_txtConfirmPassword.SelectAll();
					m_txtConfirmPassword.Clear();
				}	
	
		}

		/// <summary>
		/// This function is called on PBE of m_txtMiddleName.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtMiddleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_txtMiddleName.Text.Length > 0)
				if(Check(m_txtMiddleName.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtMiddleName.Focus();
					m_txtMiddleName.SelectAll();
					m_txtMiddleName.Clear();
				}
		}

		/// <summary>
		/// This function is called on PBE of m_txtAddress2.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtAddress2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unlike the other handlers, this one does not focus the user tab page before
			// refocusing the box.
			if(m_txtAddress2.Text.Length > 0)
				if(Check(m_txtAddress2.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_txtAddress2.Focus();
					m_txtAddress2.SelectAll();
					m_txtAddress2.Clear();
				}
		}

		/// <summary>
		/// This function is called on PBE of m_txtCity.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtCity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_txtCity.Text.Length > 0)
				if(Check(m_txtCity.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtCity.Focus();
					m_txtCity.SelectAll();
					m_txtCity.Clear();
				}
		}

		/// <summary>
		/// This function is called on PBE of m_txtPin.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtPin_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_txtPin.Text.Length > 0)
				if(Check(m_txtPin.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					m_txtPin.Focus();
					m_txtPin.SelectAll();
					m_txtPin.Clear();
				}
		}

		/// <summary>
		/// This function is called on PBE of m_txtMobileNo.
		/// It validates the entered value for the Maximum limit of the field.
		/// </summary>
		///<param name="sender">Object which sent the event.</param>
		///<param name="e">Event Argument.</param>
		private void m_txtMobileNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_txtMobileNo.Text.Length > 0)
				if(Check(m_txtMobileNo.Text,MAX_STRING,1) == false)
				{
					e.Cancel = true;
					m_tabPageUser.Focus();
					// Also selects the user tab, so the cleared box is visible when focus returns
					// to it.
					m_tabNewUser.SelectedTab = m_tabPageUser;
					m_txtMobileNo.Focus();
					m_txtMobileNo.SelectAll();
					m_txtMobileNo.Clear();
				}	
		}
		private void UMNewUserForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
		}
		private void m_tabPageUser_Click(object sender, EventArgs e)
		{}	
	}
}
