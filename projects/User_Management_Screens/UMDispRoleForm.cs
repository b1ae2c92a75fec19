/*
 * Shows the roles held in the parent MDI form's role table in a one-column list, and hands view,
 * add, edit and delete requests back to that parent form. The constructor stores the caller's role
 * labels before InitializeComponent, because that method builds the group box title and button
 * captions from them and sizes each button to its text. On Load, the buttons are enabled from the
 * global privilege table, the column is added and the list is filled. Each selection handler turns
 * the chosen row back into a role id through GetId, which searches the parent's role table by
 * name. Delete first asks the server whether any users still hold the role.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace User_Management_Screens
{
    /// <summary>
    /// Summary description for UMDispRoleForm.
    /// </summary>
    public class UMDispRoleForm : UMBaseForm
    {
        /// <summary>
        /// Single-select, full-row details list; the text of each row is the role name, which GetId
        /// matches against the parent's role table.
        /// </summary>
        private ListView m_listRoleDatabase;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Server handler from the constructor; only the delete path uses it, to ask which users
        /// hold a role.
        /// </summary>
        private CServerHandler m_objServerHandler;

        /// <summary>
        /// Re-read from MdiParent in each handler, so this form must be shown as an MDI child of a
        /// UMMainForm.
        /// </summary>
        private UMMainForm m_parentForm;
        //string variables to hold the name
        string m_strRole = "Role";
        string m_strRoleManager = "Role Manager";

    
        /// <summary>
        /// Forms Constructor
        /// </summary>
        /// <returns> No Return Defined</returns>				
        /// <param name="pHCMServer"> CServerHandler </param>
        /// <param name="strRoleName"> string </param>
        /// <param name="strRoleManagerName"> string </param>
        /// <remarks>No Comments Defined</remarks>
        public UMDispRoleForm(CServerHandler pHCMServer, string strRoleName, string strRoleManagerName)
        {
            // A null or empty label keeps the default; this must run before InitializeComponent,
            // which reads these fields for the captions.
            if (strRoleName != null && strRoleName != "")
            {
                m_strRole = strRoleName;
            }

            if (strRoleManagerName != null && strRoleManagerName != "")
            {
                // The manager label gets two trailing spaces, so "Staff" becomes "Staff  " in the
                // group box title.
                m_strRoleManager = strRoleManagerName + "  ";
            }			
            // Required for Windows Form Designer support
            InitializeComponent();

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

		
        /// <summary>
        /// Initializes the instance of this form 
        /// </summary>
        /// <returns> None</returns>	
        /// <remarks>No Comments Defined</remarks>
        private void InitializeComponent()
        {
            this.m_listRoleDatabase = new System.Windows.Forms.ListView();
            this.m_gpDispRole.SuspendLayout();
            //
            // m_gpDispRole
            //
            this.m_gpDispRole.Controls.Add(this.m_listRoleDatabase);
            this.m_gpDispRole.Name = "m_gpDispRole";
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
            //
            // m_btnNew
            //
            this.m_btnNew.Name = "m_btnNew";
            this.m_btnNew.Text = "Add New Role ";
            this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
            this.m_btnNew.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnNew_HelpRequested);
            //
            // m_btnEdit
            //
            this.m_btnEdit.Enabled = false;
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Text = "Edit Role";
            this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);
            this.m_btnEdit.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnEdit_HelpRequested);
            //
            // m_btnDelete
            //
            this.m_btnDelete.Enabled = false;
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Text = "Delete Role";
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            this.m_btnDelete.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_btnDelete_HelpRequested);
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
            //
            // m_listRoleDatabase
            //
            this.m_listRoleDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_listRoleDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_listRoleDatabase.FullRowSelect = true;
            this.m_listRoleDatabase.GridLines = true;
            this.m_listRoleDatabase.HideSelection = false;
            this.m_listRoleDatabase.Location = new System.Drawing.Point(16, 24);
            this.m_listRoleDatabase.MultiSelect = false;
            this.m_listRoleDatabase.Name = "m_listRoleDatabase";
            this.m_listRoleDatabase.Size = new System.Drawing.Size(544, 304);
            this.m_listRoleDatabase.TabIndex = 8;
            this.m_listRoleDatabase.View = System.Windows.Forms.View.Details;
            this.m_listRoleDatabase.DoubleClick += new System.EventHandler(this.m_listRoleDatabase_DoubleClick);

            this.m_gpDispRole.Text = this.m_strRoleManager;
            this.m_btnNew.Text = "Add New " + this.m_strRole;
            int iWidth;
            iWidth = (int)Graphics.FromHwnd(this.Handle).MeasureString(m_btnNew.Text.ToUpper(),m_btnNew.Font).Width;
            this.m_btnNew.Width = Math.Max(this.m_btnNew.Width, iWidth);
            this.m_btnNew.Left = this.m_btnView.Right + 10;
            


            this.m_btnEdit.Text = "Edit " + this.m_strRole;
            iWidth = (int)Graphics.FromHwnd(this.Handle).MeasureString(m_btnEdit.Text.ToUpper(),m_btnEdit.Font).Width;
            this.m_btnEdit.Width = Math.Max(this.m_btnEdit.Width, iWidth);
            this.m_btnEdit.Left = this.m_btnNew.Right + 10;

            this.m_btnDelete.Text = "Delete " + this.m_strRole;
            iWidth = (int)Graphics.FromHwnd(this.Handle).MeasureString(m_btnDelete.Text.ToUpper(),m_btnDelete.Font).Width;
            this.m_btnDelete.Width = Math.Max(this.m_btnDelete.Width , iWidth);
            this.m_btnDelete.Left = this.m_btnEdit.Right + 10;
            

            this.panel1.Width = this.m_btnDelete.Right + 10;
            this.m_btnClose.Left = this.panel1.Right + 10;

            // 
            // UMDispRoleForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 419);
            this.Name = "UMDispRoleForm";
            this.Load += new System.EventHandler(this.UMDispRoleForm_Load_1);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMDispRoleForm_HelpRequested);
            this.m_gpDispRole.ResumeLayout(false);
            this.Width = this.m_btnClose.Right + 20;
        }

	
        /// <summary>
        /// Instantiates the User Manager Main Form 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>
        private void m_btnView_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, the user is told and no request reaches the parent form.
            if( m_listRoleDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to view or no record exists." , "View " + m_strRole);
                return;
            }

            // The cast throws if the MDI parent is not a UMMainForm.
            m_parentForm = (UMMainForm)MdiParent;

            // GetId returns -1 when no role in the table has the row's name, so the > 0 test drops
            // that case, and it also drops an id of 0.
            Int32 iSelectedIndex = GetId( m_listRoleDatabase.SelectedIndices[0]);
            if(iSelectedIndex > 0)
            {
                m_parentForm.m_RoleDetails_Click(iSelectedIndex);
            }
        }
		
        /// <summary>
        /// Instantiates the User Manager Main Form 
        /// </summary>
        /// <returns> None</returns>	
        /// <param name="sender"> Object</param>
        /// <param name="e"> System.EventArgs</param>
        /// <remarks>No Comments Defined</remarks>		
        private void m_btnNew_Click(object sender, System.EventArgs e)
        {
            // Adding a role needs no selection, so the request goes straight to the parent form.
            m_parentForm = (UMMainForm)MdiParent;
            m_parentForm.m_AddNewRole_Click();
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
            if( m_listRoleDatabase.SelectedIndices.Count == 0)
            {
                MessageBox.Show("You may not have selected the record to view or no record exists." , "Edit " + m_strRole);
                return;
            }

            m_parentForm = (UMMainForm)MdiParent;

            int SelectedIndex = GetId( m_listRoleDatabase.SelectedIndices[0]);

            // This is an exact, case-sensitive match on the row text, so only a role named exactly
            // "Admin" is protected here.
            if(m_listRoleDatabase.SelectedItems[0].Text == "Admin")
            {
                MessageBox.Show("Privileges of 'Administrator' can not be edited" , "Edit " + m_strRole);
                return;
            }

            if(SelectedIndex > 0)
            {
                m_parentForm.m_EditRole_Click(SelectedIndex);
            }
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
			// The affected-users dialog is built on every click, but it is only shown when the
			// server returns a user list.
			stNameIdInfo[] pUserNameList = null;
			UMAffectedUsersForm objAffectedUsers = new UMAffectedUsersForm(m_strRole,m_strRoleManager);
			ArrayList arrUserList = new ArrayList();
			
			bool bUsersFound = false;

			// Checks run in this order: a selection, then the Admin name, then a Yes/No
			// confirmation, and only after that any server call.
			if( m_listRoleDatabase.SelectedIndices.Count == 0)
			{
				MessageBox.Show("You may not have selected the record to delete or no record exists." , "Delete " + m_strRole);
				return;
			}

            if(m_listRoleDatabase.SelectedItems[0].Text == "Admin")
            {
                MessageBox.Show("The Admin "+ m_strRole +" cannot be deleted" , "Delete Admin");
                return;
            }

            DialogResult dlgResult = MessageBox.Show("Are you sure ,You want to delete the record (Y/N)?" , "Delete " + m_strRole, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			
			if(DialogResult.Yes == dlgResult)
			{
				// The role id is converted to an unsigned value for the server call.
				uint uiRoleId = Convert.ToUInt32(GetId( m_listRoleDatabase.SelectedIndices[0]));
				if(uiRoleId > 0)
				{
                        // A true result from the server stops the delete with a message, before
                        // the returned list is looked at.
                        if(m_objServerHandler.GetUsersWithRole(uiRoleId, ref pUserNameList))
						{
                            MessageBox.Show("Therr are few users associated to this " +m_strRole +", cannot delete this " + m_strRole + "." , "Delete " + m_strRole);
                            return;
                        }

					// A non-empty list is copied into an ArrayList of entity names for the
					// affected-users dialog.
					if(pUserNameList != null && pUserNameList.Length > 0)
					{
						for(int i=0; i<pUserNameList.Length; i ++)
						{   
							arrUserList.Add(pUserNameList[i].bstrEntityName);
						}
						bUsersFound = true;
					}

					// When users were found, the dialog lists them and the role is left in place.
					if(bUsersFound)
					{	
						objAffectedUsers.ShowList(arrUserList, true);
						return;
					}			
					

					// This point is reached only when no users hold the role; GetId is called
					// again on the same selected row.
					m_parentForm = (UMMainForm)MdiParent;
					m_parentForm.m_DeleteRole_Click(GetId( m_listRoleDatabase.SelectedIndices[0]));
				}
			}
		}
		
        /// <summary>
        /// Displays all the roles in the database in a list view 
        /// </summary>
        /// <returns> None</returns>	
        /// <remarks>No Comments Defined</remarks>
        public void FillUMRoleList()
        {
			// Clears the list and rebuilds it from the parent's role table, in that table's
			// enumeration order, which is not sorted.
			m_parentForm = (UMMainForm)MdiParent;
			m_listRoleDatabase.Items.Clear();

			try
			{
				CRoleInfo objRole;
				IDictionaryEnumerator eumRoleEnumerator = m_parentForm.m_RolesHash.GetEnumerator();
				while(eumRoleEnumerator.MoveNext())
				{
					objRole = (CRoleInfo)eumRoleEnumerator.Value;
                    
					string[] strRoleItem = { objRole.stRoleName.bstrEntityName};
					m_listRoleDatabase.Items.Add(new ListViewItem(strRoleItem));
				}

			}
			catch(Exception objExcept)
			{
				// Any exception is shown in a message box, and the rows added before it stay in
				// the list.
				MessageBox.Show(objExcept.Message);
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
            // Closing goes through the parent form's exit handler rather than closing this form
            // directly.
            m_parentForm = (UMMainForm)MdiParent;
            m_parentForm.m_Exit_Click();    
		}

		/// <summary>
		/// This method gets the ID in the Hashtable of the selected element in the List.
		/// </summary>
		/// <param name="SelectedIndex">The selected Index in the List.</param>
		/// <returns>The ID in the Hashtable corresponding to the selected element in the 
		/// List.</returns>
		private Int32 GetId(int SelectedIndex)
		{
			// Walks the parent's role table looking for the row's name; if two roles share a name,
			// the one met first in enumeration wins.
			CRoleInfo objRole = new CRoleInfo();
			IDictionaryEnumerator eumRoleEnumerator = m_parentForm.m_RolesHash.GetEnumerator();
			while(eumRoleEnumerator.MoveNext())
			{
				objRole = (CRoleInfo)eumRoleEnumerator.Value;
				if(objRole.stRoleName.bstrEntityName.Equals(m_listRoleDatabase.Items[SelectedIndex].Text))
				{
					return Convert.ToInt32(objRole.stRoleName.iEntityId);
				}
			}
			// -1 means no role in the table has the row's text.
			return -1;
		}



        private void m_listRoleDatabase_DoubleClick(object sender, System.EventArgs e)
        {
            // Without the generic role privilege, a double-click does nothing.
            if (CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE) == false)
                return;

            m_parentForm = (UMMainForm)MdiParent;

            Int32 iSelectedIndex = GetId(m_listRoleDatabase.SelectedIndices[0]);

            // Id 1 or the text "Admin" is refused, which guards the administrator role by id as
            // well as by name.
            if (iSelectedIndex == 1 ||
                m_listRoleDatabase.SelectedItems[0] != null && m_listRoleDatabase.SelectedItems[0].Text == "Admin")
            {
                MessageBox.Show("Privileges of 'Administrator' can not be edited", "Edit " + m_strRole);
                return;
            }

            if (iSelectedIndex > 0)
            {
                m_parentForm.m_EditRole_Click(iSelectedIndex);
            }
        }

        private void UMDispRoleForm_Load_1(object sender, System.EventArgs e)
        {
            this.m_btnSave.Hide();
            // If the privilege table is null, the designer states stay as they are, so Edit and
            // Delete remain disabled.
            if (CServerHandler.g_hashPrivileges != null)
            {
                this.m_btnNew.Enabled = CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE);
                this.m_btnDelete.Enabled = CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE);
                this.m_btnEdit.Enabled = CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE);
            }
            // The single column fills the list less 2 pixels: 544 - 2 = 542.
            this.m_listRoleDatabase.Columns.Add(this.m_strRole, this.m_listRoleDatabase.Size.Width -2, HorizontalAlignment.Left);
            this.m_listRoleDatabase.AllowColumnReorder = false;
            this.m_listRoleDatabase.BackColor = System.Drawing.Color.White;
        
            // The list is filled only after the column exists.
            this.FillUMRoleList();
        }

        /// <summary>
        /// These handlers are wired in InitializeComponent; their bodies take no action.
        /// </summary>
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

        private void UMDispRoleForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {

        }
    }
}
