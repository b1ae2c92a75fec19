/*
 * Lists the users from the parent MDI form's user table in three columns (login name, user name
 * and role) and hands view, add, edit and delete requests to that parent form. The constructor
 * stores the caller's labels before InitializeComponent, which uses them for the group box title
 * and the auto-sized button captions. On Load, the form adds the columns, enables New and Delete
 * from the global privilege table and fills the list through FillUMUserList, which reports failure
 * with a return code and an error string. GetId turns the selected row into a user id by matching
 * the user-name column against the table. Edit is allowed on the current user's own record, or for
 * anyone who holds the generic user privilege.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace User_Management_Screens
{
    /// <summary>
    /// Summary description for UMDispUserForm.
    /// </summary>
    public class UMDispUserForm : UMBaseForm
    {
        /// <summary>
        /// Single-select, full-row details list; sub-item 1 holds the user's display name, which
        /// GetId uses for its lookup.
        /// </summary>
        private System.Windows.Forms.ListView m_listUserDatabase;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Public and set from the constructor argument; no method shown here calls it.
		/// </summary>
		public CServerHandler m_objServerHandler;
		private UMMainForm	 m_parentForm;


        /// <summary>
        /// FillUMUserList returns this on success and -1 when an exception is caught.
        /// </summary>
        private static readonly int UM_SUCCESS = 0;

        //string variables to store the names
        string m_strRole = "Role";
        /// <summary>
        /// No constructor parameter sets m_strPrivilegeManager, so it always keeps its default
        /// text.
        /// </summary>
        string m_strRoleManager = "Role Manager";
        string m_strUser = "User";
        string m_strUserManager = "User Manager";
        string m_strPrivilege = "Privilege";
        string m_strPrivilegeManager = "Privilege Manager";

        /// <summary>
        /// Forms Constructor
        /// </summary>
        /// <returns> No Return Defined</returns>				
        /// <param name="pHCMServer"> CServerHandler </param>
        /// <param name="strRoleName"> string </param>
        /// <param name="strRoleManagerName"> string </param>
        /// <param name="strUsername"> string </param>
        /// <param name="strUserManager"> string </param>
        /// <param name="strPrivilegeName"> string </param>
        /// <remarks>No Comments Defined</remarks>
        public UMDispUserForm(CServerHandler pHCMServer, string strRoleName, string strRoleManagerName, string strUsername, string strUserManager, string strPrivilegeName)
        {
            // A null or empty argument keeps the default label; these must be set before
            // InitializeComponent reads them.
            if (strRoleName != null && strRoleName != "")
                m_strRole = strRoleName;

            // The manager label gets two trailing spaces, as in the role form.
            if (strRoleManagerName != null && strRoleManagerName != "")
                m_strRoleManager = strRoleManagerName + "  ";

            if (strUsername != null && strUsername != "")
                m_strUser = strUsername;

            if (strUserManager != null && strUserManager != "")
                m_strUserManager = strUserManager;

            if (strPrivilegeName != null && strPrivilegeName != "")
                m_strPrivilege = strPrivilegeName;

            // Required for Windows Form Designer support
            InitializeComponent();

            // The handler is stored after the controls are built.
            m_objServerHandler = pHCMServer;
		}
		

		
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="disposing"> Boolean</param>
        /// <remarks>No Comments Defined</remarks>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing; the base form is disposed in
            // every case.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		
        /// <summary>
        /// Initializes the instance of this form 
        /// </summary>
        /// <returns> None</returns>	
        /// <remarks>No Comments Defined</remarks>
        private void InitializeComponent()
        {
            this.m_listUserDatabase = new System.Windows.Forms.ListView();
            this.m_gpDispRole.SuspendLayout();
            //
            // m_gpDispRole
            //
            this.m_gpDispRole.Controls.Add(this.m_listUserDatabase);
            this.m_gpDispRole.Name = "m_gpDispRole";
            this.m_gpDispRole.Text = this.m_strUserManager;
            //
            // panel1
            //
            this.panel1.Name = "panel1";
            //
            // m_btnView
            //
            this.m_btnView.Name = "m_btnView";
            this.m_btnView.Click += new System.EventHandler(this.m_btnView_Click);
            this.m_btnView.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnView_HelpRequested);
            this.m_btnView.AutoSize = true;
            //
            // m_btnNew
            //
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Text = "Add New " + this.m_strUser;
            this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
            this.m_btnNew.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnNew_HelpRequested);
            this.m_btnNew.Left = this.m_btnView.Right + 10;
            this.m_btnNew.AutoSize = true;
            //
            // m_btnEdit
            //
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Text = "Edit " + this.m_strUser;
            this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);
            this.m_btnEdit.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnEdit_HelpRequested);
            this.m_btnEdit.Left = this.m_btnNew.Right + 10;
            this.m_btnEdit.AutoSize = true;
            //
            // m_btnDelete
            //
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Text = "Delete " + this.m_strUser;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            this.m_btnDelete.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnDelete_HelpRequested);
            this.m_btnDelete.Left = this.m_btnEdit.Right + 10;
            this.m_btnDelete.AutoSize = true;
            //
            // m_btnSave
            //
            this.m_btnSave.Name = "m_btnSave";
            //
            // m_btnClose
            //
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Text = "Close";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);

            
            this.panel1.Width = this.m_btnDelete.Right + 10;
            
            this.m_btnClose.Left = this.panel1.Right + 10;
            this.m_btnClose.AutoSize = true;

            // 
            // m_listUserDatabase
            //
            this.m_listUserDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_listUserDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_listUserDatabase.FullRowSelect = true;
            this.m_listUserDatabase.GridLines = true;
            this.m_listUserDatabase.HideSelection = false;
            this.m_listUserDatabase.Location = new System.Drawing.Point(16, 24);
            this.m_listUserDatabase.MultiSelect = false;
            this.m_listUserDatabase.Name = "m_listUserDatabase";
            this.m_listUserDatabase.Size = new System.Drawing.Size(544, 304);
            this.m_listUserDatabase.TabIndex = 53;
            this.m_listUserDatabase.View = System.Windows.Forms.View.Details;
            this.m_listUserDatabase.DoubleClick += new System.EventHandler(this.m_listUserDatabase_DoubleClick);
            //
            // UMDispUserForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 419);
            this.Name = "UMDispUserForm";
            this.Load += new System.EventHandler(this.UMDispUserForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMDispUserForm_HelpRequested);
            this.m_gpDispRole.ResumeLayout(false);
            this.Width = this.m_btnClose.Right + 20;
        }
		#endregion
		
        /// <summary>
        /// Instantiates the User Manager Main Form 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
	    private void UMDispUserForm_Load(object sender, System.EventArgs e)
        {
            // This holds the error text from FillUMUserList, and it is cleared after each time it
            // is shown.
            string strErrorString = string.Empty ;

            this.m_btnSave.Hide();
            // Each of the three columns is a third of 544, which is 181 pixels; the last one is 2
            // pixels narrower at 179.
            this.m_listUserDatabase.Columns.Add("Login Name", this.m_listUserDatabase.Size.Width / 3, HorizontalAlignment.Left);				
            this.m_listUserDatabase.Columns.Add( m_strUser +" Name", this.m_listUserDatabase.Size.Width / 3,HorizontalAlignment.Left);
            this.m_listUserDatabase.Columns.Add(m_strRole, this.m_listUserDatabase.Size.Width / 3 -2 , HorizontalAlignment.Left);
            this.m_listUserDatabase.AllowColumnReorder = false;
            // Only New and Delete are switched here; Edit stays enabled because its handler checks
            // the privilege, or whether the record is the user's own, at click time.
            if (CServerHandler.g_hashPrivileges != null)
            {
                this.m_btnDelete.Enabled = CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE);
                this.m_btnNew.Enabled = CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE);
            }
            try
            {
                m_listUserDatabase.BackColor = Color.White;
                // A non-zero return means the fill failed, and the returned text is shown.
                if (FillUMUserList( out strErrorString) != UM_SUCCESS)
                {
                    MessageBox.Show(strErrorString);
                    strErrorString = string.Empty;				
                    return;
                }
            }
            catch(System.Exception objException)
            {
                // An exception thrown outside the fill is appended to any error text and shown.
                strErrorString = strErrorString + "\n" + objException.ToString();
                MessageBox.Show(strErrorString);
                strErrorString = string.Empty;				
            }
        }
		
        /// <summary>
        /// Populates the List View with all the users from the database 
        /// </summary>
        /// <returns> Integer</returns>	
        /// <param name="ErrorString"> string</param>
        /// <remarks>No Comments Defined</remarks>
        public int FillUMUserList(out string ErrorString )
        {
            // On success, the error string stays empty.
            ErrorString = string.Empty;
            // Rows are cleared first, so each call rebuilds the list from the current user table.
            m_listUserDatabase.Items.Clear();	
			
            try
            {

                m_parentForm = (UMMainForm)MdiParent;
					
                CUserInfo objUser;
				
                IDictionaryEnumerator eumUsersEnumerator = m_parentForm.m_UsersHash.GetEnumerator();
                while(eumUsersEnumerator.MoveNext())
                {
                    objUser = new CUserInfo();
                    objUser = (CUserInfo)eumUsersEnumerator.Value;

                    // Group and role names are joined with a trailing space after each one; for
                    // example, roles "Ops" and "Audit" give "Ops Audit ".
                    string strGroup = string.Empty;
                    string strRole = string.Empty;
                    string strSeperator = " ";
                    // The parent form's GetCount gives how many entries to read from each array.
                    for(int i=0; i < m_parentForm.GetCount(objUser.m_stGroupID);i++)
                    {
						
                        strGroup = strGroup + objUser.m_stGroupID[i].bstrEntityName + strSeperator;
                    }

                    for(int i=0; i < m_parentForm.GetCount(objUser.m_stRoleID);i++)
                    {
                        strRole = strRole + objUser.m_stRoleID[i].bstrEntityName + strSeperator;
                    }

                    // The item order is login name, user name, roles, then groups; GetId depends
                    // on the user name being sub-item 1.
                    string[] strUserItem = { objUser.m_stUserInfo.bstrLoginName,
                                               objUser.m_stUserNameID.bstrEntityName,
                                               strRole,
                                               strGroup
                                             };

                    m_listUserDatabase.Items.Add(new ListViewItem(strUserItem));
						
                                           

                }
			
            }
            catch (Exception e)
            {	
                // On failure, the full exception text is returned, and rows added before the
                // failure stay in the list.
                ErrorString = e.ToString();
                return -1;
            }

            return UM_SUCCESS;
        }

		
        /// <summary>
        /// View Button Click EventHandler 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnView_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, the user is told and no request reaches the parent form.
            if(m_listUserDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to view or No Record Exists" , "View " + m_strUser , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
                return;
            }

            m_parentForm = (UMMainForm)MdiParent;
            // The id from GetId is passed on as is, including -1 when no user matches.
            m_parentForm.m_UserDetails_Click(GetId( m_listUserDatabase.SelectedIndices[0]));
        }

		
        /// <summary>
        /// New User Button Click EventHandler 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnNew_Click(object sender, System.EventArgs e)
        {
            // Adding a user needs no selection.
            m_parentForm = (UMMainForm)MdiParent;
            m_parentForm.m_AddNewUser_Click();
        }
		
        /// <summary>
        /// Edit Button Click EventHandler 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnEdit_Click(object sender, System.EventArgs e)
        {
            if(m_listUserDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to edit or No Record Exists" , "Edit " + m_strUser);
                return;
            }

            m_parentForm = (UMMainForm)MdiParent;

            int SelectedIndex = GetId( m_listUserDatabase.SelectedIndices[0]);

            // Editing is allowed when the selected id is the logged-in user's own id, or when the
            // generic user privilege is held.
            if (SelectedIndex == m_parentForm.m_uiUserId ||
                CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE))
            {
                // A -1 from GetId means no match, so nothing is opened.
                if (SelectedIndex > 0)
                {
                    m_parentForm.m_EditUser_Click(SelectedIndex);
                }
            }
            else
            {
                MessageBox.Show("You dont have the priviliges to edit this particular " + m_strUser, "Insufficient Priviliges");
            }
        }	

        private void m_listUserDatabase_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click follows the same rules as the Edit button.
            if (m_listUserDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to view or No Record Exists", "Edit " + m_strUser);
                return;
            }

            m_parentForm = (UMMainForm)MdiParent;

            int SelectedIndex = GetId(m_listUserDatabase.SelectedIndices[0]);

            // The rule is the same as in m_btnEdit_Click: the user's own record, or the generic
            // user privilege.
            if (SelectedIndex == m_parentForm.m_uiUserId ||
                CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE) ||
                CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_USER_PRIVILIGE))
            {
                if (SelectedIndex > 0)
                {
                    m_parentForm.m_EditUser_Click(SelectedIndex);
                }
                
            }
            else
            {
                // This message box uses the literal word "user" rather than the configured user
                // label.
                MessageBox.Show("You dont have the privileges to edit this particular user.", "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return;
        }
        /// <summary>
        /// Delete Button Click EventHandler 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnDelete_Click(object sender, System.EventArgs e)
        {			
            if(m_listUserDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to delete or No Record Exists" , "Delete " + m_strUser);
                return;
            }

            // The row's Text is the login-name column, so "admin" and "Admin" are both refused,
            // but other casings are not.
            if(m_listUserDatabase.SelectedItems[0].Text == "admin" || m_listUserDatabase.SelectedItems[0].Text == "Admin")
            {
                MessageBox.Show("The Admin "+ m_strUser +" cannot be deleted" , "Delete " + m_strUser);
                return;
            }

            // The login name is compared with the parent's active user name, which stops a user
            // from deleting their own account.
            if( m_listUserDatabase.SelectedItems[0].Text == m_parentForm.m_strActiveUserName)
            {
                MessageBox.Show("You can not delete the logged in user");
                return;
            }

            // Nothing is deleted unless the user answers Yes.
            DialogResult dlgResult = MessageBox.Show("Are you sure ,You want to delete the record (Y/N)?" , "Delete " + m_strUser, MessageBoxButtons.YesNo);
			
            if(DialogResult.Yes == dlgResult)
            {	
                m_parentForm = (UMMainForm)MdiParent;
                int SelectedIndex = GetId( m_listUserDatabase.SelectedIndices[0]);
                // Only a positive id from GetId is sent to the parent form for deletion.
                if(SelectedIndex > 0)
                {
                    m_parentForm.m_DeleteUser_Click(SelectedIndex);					
                }

            }
        }
		
        /// <summary>
        /// Close Button Click EventHandler 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnClose_Click(object sender, System.EventArgs e)
        {
            // Closing goes through the parent form's exit handler.
            m_parentForm = (UMMainForm)MdiParent;
            m_parentForm.m_Exit_Click();    
        }


        /// <summary>
        /// This method gets the ID in the Hashtable of the selected element in the List.
        /// </summary>
        /// <returns> Int32</returns>
        /// <param name="SelectedIndex"> Int32</param>
        /// <remarks>This method gets the ID in the Hashtable of the selected element in the List.</remarks>
        private Int32 GetId(int SelectedIndex)
        {
            // Matches on the user-name column rather than the login name; if two users share a
            // name, the one met first in the table's enumeration order wins.
            CUserInfo objUser;

            IDictionaryEnumerator eumUsersEnumerator = m_parentForm.m_UsersHash.GetEnumerator();
            try
            {
                while (eumUsersEnumerator.MoveNext())
                {
                    objUser = (CUserInfo)eumUsersEnumerator.Value;
                    if (objUser.m_stUserNameID.bstrEntityName.Equals(m_listUserDatabase.Items[SelectedIndex].SubItems[1].Text))
                    {
                        return Convert.ToInt32(objUser.m_stUserNameID.iEntityId);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the search is reported in a message box, and the method
                // returns -1.
                MessageBox.Show("Database error. Restart the program again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            // -1 means no user has the row's name.
            return -1;

        }

        /// <summary>
        /// These handlers are wired in InitializeComponent; their bodies take no action.
        /// </summary>
        private void UMDispUserForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }

        private void m_btnView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }

        private void m_btnNew_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }

        private void m_btnEdit_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }

        private void m_btnDelete_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }

    }
}
