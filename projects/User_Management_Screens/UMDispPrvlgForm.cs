/*
 * A privilege manager screen built on UMBaseForm. It lists privilege names taken from the MDI
 * parent's m_PriviligesHash and forwards view, add, edit, delete and close requests to UMMainForm
 * methods. The rows hold only names, so GetId maps a selected row back to an id by scanning the
 * same dictionary for a matching name. Delete first asks the server handler whether any role still
 * holds the privilege, and the edit paths refuse rows named for the admin privilege. Load hides
 * Save, enables Add New according to a global privilege table, adds the column and fills the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace User_Management_Screens
{
	public class UMDispPrvlgForm: UMBaseForm 
	{
		//Server object which handles the communication between UI and Server
		private CServerHandler m_objServerHandler		= null;
		/// <summary>
		/// Reassigned from MdiParent in most handlers; GetId relies on it already being set, which
		/// FillUMPrvlgList does on Load.
		/// </summary>
		private UMMainForm	   m_parentForm				= null;
		//Form controls
		private System.Windows.Forms.ListView   m_listPrvlgDatabase;
		/// <summary>
		/// Caller-supplied labels that keep these defaults when null or empty; they feed the group
		/// box title, the button texts, the column header and the message box titles.
		/// </summary>
		private string				  m_strRole				= "Role";
		private string				  m_strRoleManager		= "Role Manager";
		private string				  m_strPrivilege		= "Privilege";
		private string				  m_strPrivilegeManager = "Privilege Manager";

		private System.ComponentModel.IContainer components = null;
		
		public UMDispPrvlgForm(CServerHandler pHCMServer, string strRoleName ,string strRoleManagerName,string strPrivilege ,string strPrivilegeManager)
		{
			// All labels must be set before InitializeComponent, because it builds the captions
			// from them; the server handler is stored only afterwards.
			if(strRoleName != null && strRoleName != "")
			{
				m_strRole = strRoleName;
			}
			if(strRoleManagerName != null && strRoleManagerName != "")
			{
				m_strRoleManager = strRoleManagerName;
			}
			if(strPrivilege != null && strPrivilege != "")
			{
				m_strPrivilege = strPrivilege;
			}
			if(strPrivilegeManager != null && strPrivilegeManager != "")
			{
				m_strPrivilegeManager = strPrivilegeManager;
			}
			InitializeComponent();
			m_objServerHandler = pHCMServer;
		}
		
		
		/// Clean up any resources being used.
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

		
		//  Designer generated code
		private void InitializeComponent()
		{
			this.m_listPrvlgDatabase = new System.Windows.Forms.ListView();
			this.m_gpDispRole.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			
			//
			// m_gpDispRole
			//
			this.m_gpDispRole.Controls.Add(this.m_listPrvlgDatabase);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Text = this.m_strPrivilegeManager+" ";

			// 
			// panel1
			// 
			this.panel1.Name = "panel1";

			// 
			// m_btnView
			// 
			this.m_btnView.Name = "m_btnView";
			this.m_btnView.Click += new System.EventHandler(this.m_btnView_Click);

			// 
			// m_btnNew
			// 
			this.m_btnNew.Text = "Add New "+this.m_strPrivilege;
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);

			// 
			// m_btnEdit
			// 
			this.m_btnEdit.Text = "Edit "+this.m_strPrivilege;
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnEdit.Click += new System.EventHandler(this.m_btnEdit_Click);

			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Text = "Delete "+this.m_strPrivilege;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);

			// 
			// m_btnSave
			// 
			this.m_btnSave.Name = "m_btnSave";

			//
			// m_btnClose
			//
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Text = "Close";			
			this.m_btnClose.Click +=new System.EventHandler(m_btnClose_Click);

			this.m_listPrvlgDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listPrvlgDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_listPrvlgDatabase.FullRowSelect = true;
			this.m_listPrvlgDatabase.GridLines = true;
			this.m_listPrvlgDatabase.HideSelection = false;
			this.m_listPrvlgDatabase.Location = new System.Drawing.Point(16, 24);
			this.m_listPrvlgDatabase.MultiSelect = false;
			this.m_listPrvlgDatabase.Name = "m_listPrvlgDatabase";
			this.m_listPrvlgDatabase.Size = new System.Drawing.Size(536, 296);
			this.m_listPrvlgDatabase.TabIndex = 9;
			this.m_listPrvlgDatabase.View = System.Windows.Forms.View.Details;
			this.m_listPrvlgDatabase.DoubleClick += new System.EventHandler(this.m_listPrvlgDatabase_DoubleClick);

			// 
			// DispPrvlgForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 419);
			this.Name = "UMDispPrvlgForm";
			this.Load += new System.EventHandler(this.UMDispPrvlgForm_Load);
			this.m_gpDispRole.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	
		/// <summary>
		/// Function To view the privilege details. 
		/// </summary>
		private void m_btnView_Click(object sender, System.EventArgs e)
		{
			// SelectedIndices[0] below needs at least one selected row; an empty list and an
			// unselected list both stop here.
			if(m_listPrvlgDatabase.SelectedIndices.Count == 0)
			{
				MessageBox.Show("You may not have selected the record to view or no record exists.","View "+this.m_strPrivilege);
				return;
			}
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;
			// Ids of 0 or below, including the -1 that GetId returns when no name matches, are not
			// forwarded.
			int iPvlgId = GetId(m_listPrvlgDatabase.SelectedIndices [0]);
			if( iPvlgId > 0 )
			{
				m_parentForm.m_PvlgDetails_Click(iPvlgId);
			}
		}
		
		/// <summary>
		/// Function To Fill the list with the Priviliges available. 
		/// </summary>
		public void FillUMPrvlgList()
		{
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;
			// Clearing first means a repeated call replaces the rows instead of appending to them.
			m_listPrvlgDatabase.Items.Clear();
			try
			{
				CPrvlgInfo umPi;
				// Rows appear in the dictionary's enumeration order, and only the entity name is
				// shown.
				IDictionaryEnumerator myEnumerator = m_parentForm.m_PriviligesHash.GetEnumerator();
				while(myEnumerator.MoveNext())
				{
					umPi = (CPrvlgInfo)myEnumerator.Value;
					
					string[] data = new string[]{umPi.stPrvlgNameID.bstrEntityName};
					
					m_listPrvlgDatabase.Items.Add(new ListViewItem(data));
				  
				}
			}
			catch(System.Exception e)
			{
				// Any failure, such as a value that is not a CPrvlgInfo, shows one message and
				// keeps whatever rows were added before it.
				MessageBox.Show("Fails while updating the UI with Privilege informaiton"+e.Message,"Edit "+m_strPrivilege);
			}
		}

		/// <summary>
		/// This is a linear scan that returns the id of the first entry whose name equals the row
		/// text, or -1 if none does. For example, a row "Reports" matching an entry with iEntityId
		/// 7 returns 7. With duplicate names, the enumeration order decides which id wins.
		/// </summary>
		private int GetId(int SelectedIndex)
		{
			CPrvlgInfo umPi = new CPrvlgInfo();
			IDictionaryEnumerator myEnumerator = m_parentForm.m_PriviligesHash.GetEnumerator();
				
			while(myEnumerator.MoveNext())
			{
					umPi =(CPrvlgInfo) myEnumerator.Value;
					
					if(umPi.stPrvlgNameID.bstrEntityName.Equals(m_listPrvlgDatabase.Items[SelectedIndex].Text))
						return Convert.ToInt32(umPi.stPrvlgNameID.iEntityId);
				   
			}
			return -1;
		}

		private void UMDispPrvlgForm_Load(object sender, System.EventArgs e)
		{
            // Save has no role here. When the global table exists but lacks GENRIC_ROLE_PRIVILIGE,
            // Add New is disabled; when the table is null, the button keeps its default enabled
            // state.
            m_btnSave.Hide();
            if (CServerHandler.g_hashPrivileges != null)
            {
                if (CServerHandler.g_hashPrivileges.ContainsKey(UserPrivileges.GENRIC_ROLE_PRIVILIGE)== false)
                    m_btnNew.Enabled = false;
                else
                    m_btnNew.Enabled = true;
            }
            
			// Add the columns to the list view.
			m_listPrvlgDatabase.Columns.Add(this.m_strPrivilege,m_listPrvlgDatabase.Size.Width-2,HorizontalAlignment.Left);
			m_listPrvlgDatabase.AllowColumnReorder = false;
			m_listPrvlgDatabase.BackColor =System.Drawing.Color.White;
			// Filling runs after the column exists, so rows show under the privilege header.
			FillUMPrvlgList();
		}
		
		
		/// <summary>
		///  Add New Priviliges.
		/// </summary>
		private void m_btnNew_Click(object sender, System.EventArgs e)
		{
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;

			m_parentForm.m_AddNewPrvlg_Click();
		}
		
		/// <summary>
		///  To close the priviledge manager.
		/// </summary>
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;

			m_parentForm.m_Exit_Click();
		}

		/// <summary>
		/// Deletes the Privilege selected.
		/// </summary>
		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{
			stNameIdInfo[] Info = null;
			if(m_listPrvlgDatabase.SelectedIndices.Count == 0)
			{
                MessageBox.Show("You may not have selected the record to Delete or no record exists.","Delete "+this.m_strPrivilege);
				return;
			}
				
			// This guard matches on the displayed name only, before any id lookup or confirmation.
			if( m_listPrvlgDatabase.SelectedItems[0].Text == "Admin Privilege")
			{
				MessageBox.Show("The Admin Privilege cannot be deleted","Delete "+this.m_strPrivilege);
				return;
			}


			// Ask for the confirmation.
			if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Are you sure ,You want to delete the record (Y/N)?","Delete "+this.m_strPrivilege , System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question))
			{
				//Gets the Id of the Privilege selected.
				uint uiPvlgId = (uint)Math.Max(0, GetId(m_listPrvlgDatabase.SelectedIndices [0 ]));
				// Math.Max turns GetId's -1 into 0 before the uint cast, so an unmatched row is
				// skipped here instead of becoming (uint)-1, which is 4294967295.
				if( uiPvlgId > 0 )
				{
					//Check for reference errors
					if(m_objServerHandler.GetRolesWithPrvlg(uiPvlgId,ref Info))
					{
						//Shows an error message about not able to delete the record
						MessageBox.Show("There are few "+this.m_strRole+" associated to this "+this.m_strPrivilege+", cannot delete this "+this.m_strPrivilege+".","Delete "+this.m_strPrivilege);
					   return;
					}
					else
					{
						//Casts the Current Form,MDIParent to UMMainForm class.
						m_parentForm = (UMMainForm)this.MdiParent;
						//deletes the privilege
						m_parentForm.m_DeletePrvlg_Click(uiPvlgId);
					}
				}
			}
       }

		/// <summary>
		/// Edits the privilege selected.
		/// </summary>
		private void m_btnEdit_Click(object sender, System.EventArgs e)
		{
			// This message reuses the wording of the view check, with the Edit title.
			if(m_listPrvlgDatabase.SelectedIndices.Count == 0)
			{

                MessageBox.Show("You may not have selected the record to view or no record exists.","Edit "+this.m_strPrivilege);
				return;
			}
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;
			//Gets the Privilege Id
			uint iPvlgId = (uint)Math.Max(0, GetId(m_listPrvlgDatabase.SelectedIndices [0]));

			// This object is filled by GetOtherPrvlgDetails; it is only read when that call
			// returns true.
			CPrvlgInfo Info = new CPrvlgInfo();
			

			// The server's record for the id is checked for the admin name; if the lookup fails,
			// the edit goes on to the remaining checks.
			if(iPvlgId > 0 && m_objServerHandler.GetOtherPrvlgDetails(iPvlgId,ref Info))
			{
				if(Info.stPrvlgNameID.bstrEntityName != null && Info.stPrvlgNameID.bstrEntityName.Equals("Admin Privilege") )
				{
				
					MessageBox.Show(this.m_strPrivilege+" of 'Administrator' can not be edited","Edit "+this.m_strPrivilege);
					return;
				}
			}
			// A second guard on the displayed text, which catches a row named "Admin" that the
			// server check above would not.
			if( m_listPrvlgDatabase.SelectedItems[0].Text == "Admin")
			{				
				MessageBox.Show("Privileges of 'Administrator' can not be edited","Edit "+this.m_strPrivilege);
				return;
			}
			
			if( iPvlgId > 0 )
			{
				m_parentForm.m_EditPrvlg_Click(iPvlgId);              
			}
		}


		private void m_listPrvlgDatabase_DoubleClick(object sender, System.EventArgs e)
		{
			//Casts the Current Form,MDIParent to UMMainForm class.
			m_parentForm = (UMMainForm)this.MdiParent;
			// Reads the first selected row; with no selection this index access throws.
			int iPvlgId = GetId(m_listPrvlgDatabase.SelectedIndices [0]);
				
			// Double-click goes straight to edit. Since && binds tighter than ||, this refuses id
			// 0, or a selected row whose text is "Admin" or "Admin Privilege".
			if( iPvlgId == 0 || 	m_listPrvlgDatabase.SelectedItems[0] !=null && (m_listPrvlgDatabase.SelectedItems[0].Text == "Admin" || m_listPrvlgDatabase.SelectedItems[0].Text == "Admin Privilege"))
			{				
				MessageBox.Show("Privileges of 'Administrator' can not be edited","Edit "+this.m_strPrivilege);
				return;
			}
			// A -1 from an unmatched name fails this test, so no edit opens and no message is
			// shown.
			if( iPvlgId > 0 )
			{
				m_parentForm.m_EditPrvlg_Click((uint)iPvlgId);              
			}
		}
	
	}
	
}
