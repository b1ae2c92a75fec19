/*
 * Edits an existing role's name and privileges and pushes the changes to the server through
 * CServerHandler. EditRoleClicked caches the MDI parent, stores the role key and fills the name
 * box and two privilege lists from the parent's m_RolesHash and m_PriviligesHash. The four arrow
 * buttons move names between the lists. Save validates the input, renames the role, deletes every
 * old privilege association, re-associates each selected name by ID, shows any users holding the
 * role, and then calls the parent's m_SaveRoleNew_Click. The form must already have an MDI parent
 * before EditRoleClicked, Save or Close run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Collections;

//using UserManagementClient; (that library is not in the build; no type of it is used)

namespace User_Management_Screens
{
	/// <summary>
	/// Summary description for UMEditRoleForm.
	/// </summary>
	public class UMEditRoleForm : UMBaseForm
	{
		#region private memebrs
		/// <summary>
		/// Default noun used in captions and messages; the constructor replaces it only when a
		/// non-empty name is passed.
		/// </summary>
		string m_strRole = "Role";
		/// <summary>
		/// Gets two trailing spaces here and in the constructor, and is passed on to
		/// UMAffectedUsersForm.
		/// </summary>
		string m_strRoleManager = "Role Manager  ";

        private UMMainForm m_parentForm;
		private CServerHandler m_objServerHandler;
		// "NO_CHANGE"
		private static readonly string szNoChange = "NO_CHANGE";
		/// <summary>
		/// Compared against FillUMEditRoleForm's return value, which is 0 on success and -1 on an
		/// enumeration exception.
		/// </summary>
		private static int UM_SUCCESS = 0;
		/// <summary>
		/// Applied to the trimmed name both in Save and in Validating, so a 26-character name is
		/// rejected and a 25-character name passes.
		/// </summary>
		static readonly int MAX_ROLE_LENGTH = 25;
		/// <summary>
		/// Holds the role key into m_RolesHash; EditRoleClicked sets it and Save reads it back.
		/// </summary>
		private int				m_iUserID;
        /// <summary>
        /// True only while the mouse is over Close, so that name validation is skipped then.
        /// </summary>
        private bool            m_blnCancelClicked = false;
        /// <summary>
        /// Rebuilt on every save as the name and ID record sent to UpdateRole.
        /// </summary>
        private stNameIdInfo    m_RoleInfo;
        private Button m_btnAdd;
        private Label m_lblRole;
        private Label m_lblAllPriveleges;
        private Label m_lblSelectedPrivleges;
        private Button m_btnRemoveAll;
        private Button m_btnRemove;
        private Button m_btnAddAll;
        private ListBox m_listAllPrivileges;
        private ListBox m_listSelectedPrivileges;
        private Label label4;
        private Label label2;
        private Label labelStar;
        private TextBox m_txtRoleName;
        private Label label1;
        private System.ComponentModel.IContainer components;
        #endregion

		/// <summary>
		/// The name overrides are applied before InitializeComponent because the designer code
		/// reads m_strRole for the group caption and the role label.
		/// </summary>
		public UMEditRoleForm(CServerHandler pHCMServer,string strRoleName,string strRoleManagerName)
		{
            if (strRoleName != null && strRoleName != "")
            {
                m_strRole = strRoleName;
            }
            if (strRoleManagerName != null && strRoleManagerName != "")
            {
                m_strRoleManager = strRoleManagerName + "  ";
            }
            if (pHCMServer == null)
            {
                throw (new System.ArgumentNullException());
            }

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_iUserID = 0;
			this.m_objServerHandler = pHCMServer;
		}


		#region Component Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_lblRole = new System.Windows.Forms.Label();
            this.m_lblAllPriveleges = new System.Windows.Forms.Label();
            this.m_lblSelectedPrivleges = new System.Windows.Forms.Label();
            this.m_btnRemoveAll = new System.Windows.Forms.Button();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_btnAddAll = new System.Windows.Forms.Button();
            this.m_listAllPrivileges = new System.Windows.Forms.ListBox();
            this.m_listSelectedPrivileges = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelStar = new System.Windows.Forms.Label();
            this.m_txtRoleName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_gpDispRole.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_gpDispRole
            // 
            this.m_gpDispRole.Controls.Add(this.label1);
            this.m_gpDispRole.Controls.Add(this.m_txtRoleName);
            this.m_gpDispRole.Controls.Add(this.label2);
            this.m_gpDispRole.Controls.Add(this.labelStar);
            this.m_gpDispRole.Controls.Add(this.label4);
            this.m_gpDispRole.Controls.Add(this.m_listSelectedPrivileges);
            this.m_gpDispRole.Controls.Add(this.m_listAllPrivileges);
            this.m_gpDispRole.Controls.Add(this.m_btnAdd);
            this.m_gpDispRole.Controls.Add(this.m_lblRole);
            this.m_gpDispRole.Controls.Add(this.m_lblAllPriveleges);
            this.m_gpDispRole.Controls.Add(this.m_lblSelectedPrivleges);
            this.m_gpDispRole.Controls.Add(this.m_btnRemoveAll);
            this.m_gpDispRole.Controls.Add(this.m_btnRemove);
            this.m_gpDispRole.Controls.Add(this.m_btnAddAll);
            this.m_gpDispRole.Name = "m_gpDispRole";
            this.m_gpDispRole.Text = "Edit " + m_strRole;
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 40);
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
            this.m_btnSave.Name = "m_btnSave";
            this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            this.m_btnClose.MouseEnter += new System.EventHandler(this.m_btnClose_MouseEnter);
            this.m_btnClose.MouseLeave += new System.EventHandler(this.m_btnClose_MouseLeave);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnAdd.Location = new System.Drawing.Point(248, 144);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(48, 24);
            this.m_btnAdd.TabIndex = 5;
            this.m_btnAdd.Text = ">";
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_lblRole
            // 
            this.m_lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblRole.Location = new System.Drawing.Point(24, 40);
            this.m_lblRole.Name = "m_lblRole";
            this.m_lblRole.Size = new System.Drawing.Size(40, 16);
            this.m_lblRole.TabIndex = 4;
            this.m_lblRole.Text = m_strRole+" :";
            this.m_lblRole.AutoSize = true;
            // 
            // m_lblAllPriveleges
            // 
            this.m_lblAllPriveleges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblAllPriveleges.Location = new System.Drawing.Point(24, 96);
            this.m_lblAllPriveleges.Name = "m_lblAllPriveleges";
            this.m_lblAllPriveleges.Size = new System.Drawing.Size(80, 16);
            this.m_lblAllPriveleges.TabIndex = 5;
            this.m_lblAllPriveleges.Text = "All Privileges :";
            // 
            // m_lblSelectedPrivleges
            // 
            this.m_lblSelectedPrivleges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSelectedPrivleges.Location = new System.Drawing.Point(328, 96);
            this.m_lblSelectedPrivleges.Name = "m_lblSelectedPrivleges";
            this.m_lblSelectedPrivleges.Size = new System.Drawing.Size(112, 16);
            this.m_lblSelectedPrivleges.TabIndex = 6;
            this.m_lblSelectedPrivleges.Text = "Selected Privileges :";
            // 
            // m_btnRemoveAll
            // 
            this.m_btnRemoveAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnRemoveAll.Location = new System.Drawing.Point(248, 176);
            this.m_btnRemoveAll.Name = "m_btnRemoveAll";
            this.m_btnRemoveAll.Size = new System.Drawing.Size(48, 24);
            this.m_btnRemoveAll.TabIndex = 6;
            this.m_btnRemoveAll.Text = "<<";
            this.m_btnRemoveAll.Click += new System.EventHandler(this.m_btnRemoveAll_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnRemove.Location = new System.Drawing.Point(248, 208);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(48, 24);
            this.m_btnRemove.TabIndex = 7;
            this.m_btnRemove.Text = "<";
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnAddAll
            // 
            this.m_btnAddAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnAddAll.Location = new System.Drawing.Point(248, 112);
            this.m_btnAddAll.Name = "m_btnAddAll";
            this.m_btnAddAll.Size = new System.Drawing.Size(48, 24);
            this.m_btnAddAll.TabIndex = 4;
            this.m_btnAddAll.Text = ">>";
            this.m_btnAddAll.Click += new System.EventHandler(this.m_btnAddAll_Click);
            // 
            // m_listAllPrivileges
            // 
            this.m_listAllPrivileges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listAllPrivileges.Location = new System.Drawing.Point(24, 112);
            this.m_listAllPrivileges.Name = "m_listAllPrivileges";
            this.m_listAllPrivileges.Size = new System.Drawing.Size(192, 121);
            this.m_listAllPrivileges.TabIndex = 9;
            // 
            // m_listSelectedPrivileges
            // 
            this.m_listSelectedPrivileges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listSelectedPrivileges.Location = new System.Drawing.Point(328, 112);
            this.m_listSelectedPrivileges.Name = "m_listSelectedPrivileges";
            this.m_listSelectedPrivileges.Size = new System.Drawing.Size(192, 121);
            this.m_listSelectedPrivileges.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(368, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(8, 8);
            this.label4.TabIndex = 21;
            this.label4.Text = "*";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 312);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = " Mandatory  field";
            // 
            // labelStar
            // 
            this.labelStar.Location = new System.Drawing.Point(8, 312);
            this.labelStar.Name = "labelStar";
            this.labelStar.Size = new System.Drawing.Size(8, 8);
            this.labelStar.TabIndex = 23;
            this.labelStar.Text = "* ";
            // 
            // m_txtRoleName
            // 
            this.m_txtRoleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtRoleName.Location = new System.Drawing.Point(144, 40);
            this.m_txtRoleName.Name = "m_txtRoleName";
            this.m_txtRoleName.Size = new System.Drawing.Size(216, 20);
            this.m_txtRoleName.TabIndex = 25;
            this.m_txtRoleName.Text = "textBox1";
            this.m_txtRoleName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtRoleName_Validating);
            this.m_txtRoleName.Enabled = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(520, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(8, 8);
            this.label1.TabIndex = 26;
            this.label1.Text = "* ";
            // 
            // UMEditRoleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(584, 419);
            this.Name = "UMEditRoleForm";
            this.Load += new System.EventHandler(this.UMEditRoleForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMEditRoleForm_HelpRequested);
            this.m_gpDispRole.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
        #region public method

		/// <summary>
		/// A negative index returns -1 before any field or control is touched; otherwise the parent
		/// and key are cached and FillUMEditRoleForm must return UM_SUCCESS for a 0 result.
		/// </summary>
		public int EditRoleClicked(int Index,string ErrorString)
		{
            if (Index < 0)
            {
                return -1;
            }
			this.m_parentForm = (UMMainForm)this.MdiParent;
			this.m_iUserID = Index;
			string pszErrString = string.Empty;
			if(FillUMEditRoleForm(Index,pszErrString) != UMEditRoleForm.UM_SUCCESS)
			{
				MessageBox.Show(pszErrString);
				return -1;
			}
                
			return 0;		
		}
        #endregion
		#region private method
		/* function:		FillUMEditRoleForm
		 * description:		fills all the privileges information in RoleEdit dialog box 
		 * arguments:		int iRoleID, string ErrString
		 * return type:		int
		 */	

		int FillUMEditRoleForm(int iRoleID,string ErrString)
		{
			this.m_parentForm = (UMMainForm)this.MdiParent;
            m_txtRoleName.Clear();
            m_listAllPrivileges.Items.Clear();
            m_listSelectedPrivileges.Items.Clear();
			CRoleInfo objRoleInfo = new CRoleInfo();
            objRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[iRoleID];
			m_txtRoleName.Text = objRoleInfo.stRoleName.bstrEntityName;
			// The count comes from the parent's GetCount rather than from the array's Length.
			for(int i=0;i<m_parentForm.GetCount(objRoleInfo.arrPrivileges);i++)
			{
				m_listSelectedPrivileges.Items.Add(objRoleInfo.arrPrivileges[i].bstrEntityName);
			}
			CPrvlgInfo objPvlgInfo = new CPrvlgInfo();
	
			//now go to the all privelage hast,, and search the keys.. and retrieve the value
			//for those which are not availble in selecte list box..
			IDictionaryEnumerator myenum = m_parentForm.m_PriviligesHash.GetEnumerator();
			// A failed cast or other exception while enumerating is shown to the user and reported
			// as -1.
			try
			{
				while (myenum.MoveNext()) 
				{	
					objPvlgInfo = (CPrvlgInfo)myenum.Value;
					m_listAllPrivileges.Items.Add(objPvlgInfo.stPrvlgNameID.bstrEntityName);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				return -1;
			}
            // Now remove the selected priviliges from the all privileges list.
            int iIndex = 0;
            // Matching is by exact name, so afterwards each privilege sits in only one list; for
            // example, all {A,B,C} with selected {B} leaves all as {A,C}.
            for (int i = 0; i < this.m_listSelectedPrivileges.Items.Count; i++)
            {
                iIndex = this.m_listAllPrivileges.FindStringExact(m_listSelectedPrivileges.Items[i].ToString());
                this.m_listAllPrivileges.Items.RemoveAt(iIndex);// Remove the already matched item.
            }
            //End Removal of matching privileges.

            return 0;
		}


        /*function    : m_btnClose_Click
		 *description : click on close button of the edit role dlg 
		 * args:
		 *return type: void
		 */	

		private void m_btnClose_Click(object sender, EventArgs e)
		{
			// Passes the NO_CHANGE marker so the parent can tell that a close happened without a
			// save.
			this.m_parentForm = (UMMainForm)this.MdiParent;
			m_parentForm.m_SaveRoleEdited_Click(UMEditRoleForm.szNoChange);
		}

		private void UMEditRoleForm_Load(object sender, EventArgs e)
		{
			// Hides the inherited panel1 when the form loads.
			panel1.Hide();
		}


		/*function    : m_btnSave_Click
		 *description : saves the edited information in DB and displays it on 
					   main dlg
		 * args:
		 *return type: void
		 */
		private void m_btnSave_Click(object sender, EventArgs e)
		{
			if(this.m_txtRoleName.Text.Trim().Length < 0)
			{
                MessageBox.Show(m_strRole+ " Name can not be null. Please enter the "+m_strRole+" Name","Edit "+m_strRole);
				return;
			}
			if(this.m_txtRoleName.Text.Trim().Length > UMEditRoleForm.MAX_ROLE_LENGTH)
			{
				MessageBox.Show(m_strRole + " Name can not be this long. Maximum string length allowed is " + UMEditRoleForm.MAX_ROLE_LENGTH.ToString(),"Edit " + m_strRole);
				return;
			}

			// A role must keep at least one privilege.
			if(m_listSelectedPrivileges.Items.Count <= 0)
			{
				MessageBox.Show("The "+m_strRole +" must have priviliges. Please select the priviliges for the "+m_strRole+".","Edit "+m_strRole);
				return;
			}

			//Check whether admin privilige selected.
			// If admin then it can be associated only to admin role
			for(int i=0;i<m_listSelectedPrivileges.Items.Count;i++)
			{
				// ToUpper makes the check case-insensitive, so "admin" or "Admin" in the selected
				// list blocks the save for any role edited here.
				if(m_listSelectedPrivileges.Items[i].ToString().ToUpper()=="ADMIN")
				{
					MessageBox.Show("Admin previllege can only be assigned to Admin Role and not to other Roles");
					return;
				}
			}

            m_RoleInfo = new stNameIdInfo();

            stContradictingPrivilegeInfo[] arrayContraPriviligeWarningList = null;
            stContradictingPrivilegeInfo[] arrayContraPriviligeErrorList = null;
            stNameIdInfo[] arrayUserInfo = null;
            UMAffectedUsersForm dlgAffectedUsers = new UMAffectedUsersForm(m_strRole,m_strRoleManager);

			bool bringDlgToFront = false;
			ArrayList listAffectedUserList = new ArrayList();
			try
			{
				int iRoleID = this.m_iUserID;
				CRoleInfo objRoleInfo = new CRoleInfo();
				// Only the entity ID is taken from the cached role; the new name comes from the
				// text box.
				objRoleInfo = (CRoleInfo)m_parentForm.m_RolesHash[iRoleID];
				m_RoleInfo.bstrEntityName = this.m_txtRoleName.Text;
				m_RoleInfo.iEntityId = objRoleInfo.stRoleName.iEntityId;

				// Each server failure calls m_SaveRoleNew_Click with an empty string and returns,
				// so the parent is notified on failure as well as on success.
				if(!this.m_objServerHandler.UpdateRole(m_RoleInfo))
				{
					m_parentForm = (UMMainForm)this.MdiParent;
					m_parentForm.m_SaveRoleNew_Click(string.Empty);
					return;
				}
				// The cached name is updated only after the server has accepted the rename.
				objRoleInfo.stRoleName.bstrEntityName = this.m_txtRoleName.Text;
				
				// Remove All already existing previllige under this role in to DB.
				for(int i = 0; i < m_parentForm.GetCount(objRoleInfo.arrPrivileges); i++)
				{
					// All previously stored associations are removed first, so the server ends up
					// holding exactly the selected list.
					if(!this.m_objServerHandler.DeletePrivilegeEntityAssociation(System.Convert.ToUInt32(HCM_ENTITY_TYPE.HCM_ROLE),System.Convert.ToUInt32(objRoleInfo.stRoleName.iEntityId),System.Convert.ToUInt32(objRoleInfo.arrPrivileges[i].iEntityId)))
					{
						m_parentForm = (UMMainForm)this.MdiParent;
						m_parentForm.m_SaveRoleNew_Click(string.Empty);
						return ;
					}
				}
				for(int i=0; i< this.m_listSelectedPrivileges.Items.Count;i++)
				{
					int iPriviligeID;
					// A name with no match in the privilege hash gives -1, which ends the save
					// without notifying the parent.
					iPriviligeID = GetPriviligeID(i);
					if (iPriviligeID == -1)
					{
						return;
					}
					uint uiprviligeId = System.Convert.ToUInt32(iPriviligeID);

					// Privileges are associated one at a time, so a failure part way leaves only
					// the earlier ones stored.
					if(!this.m_objServerHandler.AssociatePrivilege(HCM_ENTITY_TYPE.HCM_ROLE, objRoleInfo.stRoleName.iEntityId,uiprviligeId, ref arrayContraPriviligeWarningList, ref arrayContraPriviligeErrorList))
					{
						m_parentForm = (UMMainForm)this.MdiParent;
						m_parentForm.m_SaveRoleNew_Click(string.Empty);
						return;
					}
				}
				//Get the list of all affected users
				if(!this.m_objServerHandler.GetUsersWithRole(objRoleInfo.stRoleName.iEntityId,ref arrayUserInfo))
				{
					m_parentForm = (UMMainForm)this.MdiParent;
					m_parentForm.m_SaveRoleNew_Click(string.Empty);
					return;
				}
				// The affected users dialog is shown only when the server returns at least one
				// user.
				if((arrayUserInfo != null) && (arrayUserInfo.Length > 0))
				{
					for(int loopVar =0; loopVar < arrayUserInfo.Length; loopVar++)
					{
						listAffectedUserList.Add(arrayUserInfo[loopVar].bstrEntityName);
					}
					bringDlgToFront = true;
				}

				if(bringDlgToFront)
				{
					dlgAffectedUsers.ShowList(listAffectedUserList);
				}
				bringDlgToFront = false;
			}
			catch(Exception excep)
			{
				MessageBox.Show(excep.ToString());
			}

			// Reached after a full success and after a caught exception, so the parent is notified
			// in both cases.
			m_parentForm = (UMMainForm)this.MdiParent;
			m_parentForm.m_SaveRoleNew_Click(string.Empty);
		}

		private void m_btnAddAll_Click(object sender, EventArgs e)
		{
			if(m_listAllPrivileges.Items.Count > 0)
			{
				// AddRange copies the items before Clear empties the source, so every name moves
				// across in one step.
				m_listSelectedPrivileges.Items.AddRange(m_listAllPrivileges.Items);
				m_listAllPrivileges.Items.Clear();
			}
		}

		private void m_btnRemoveAll_Click(object sender, EventArgs e)
		{
			if(m_listSelectedPrivileges.Items.Count > 0)
			{
				m_listAllPrivileges.Items.AddRange(m_listSelectedPrivileges.Items);
				m_listSelectedPrivileges.Items.Clear();
			}
		}

		/// <summary>
		/// Does nothing when no item is selected; otherwise it moves the one selected name back to
		/// the all list.
		/// </summary>
		private void m_btnRemove_Click(object sender, EventArgs e)
		{
			int selected_all_index = m_listSelectedPrivileges.SelectedIndex;
			if(selected_all_index == -1)
			{
				return;
			}

			m_listAllPrivileges.Items.Add(m_listSelectedPrivileges.SelectedItem);
			m_listSelectedPrivileges.Items.Remove(m_listSelectedPrivileges.SelectedItem);
		}

		/// <summary>
		/// Mirror of Remove: moves the single selected name from the all list into the selected
		/// list.
		/// </summary>
		private void m_btnAdd_Click(object sender, EventArgs e)
		{
			int selected_all_index = m_listAllPrivileges.SelectedIndex;
			if(selected_all_index == -1)
			{
				return;
			}
	
			m_listSelectedPrivileges.Items.Add(m_listAllPrivileges.SelectedItem);
			m_listAllPrivileges.Items.Remove(m_listAllPrivileges.SelectedItem);
		}

		/// <summary>
		/// Looks up a privilege ID by a linear search of the parent's hash for the name at this
		/// list position and returns the first exact match, or -1 when none matches.
		/// </summary>
		private int GetPriviligeID(int SelectedIndex)
		{
			CPrvlgInfo objPvlgInfo = new CPrvlgInfo();
			IDictionaryEnumerator myenum = m_parentForm.m_PriviligesHash.GetEnumerator();
			while (myenum.MoveNext()) 
			{	
				objPvlgInfo = (CPrvlgInfo)myenum.Value;
				if (objPvlgInfo.stPrvlgNameID.bstrEntityName.Equals(m_listSelectedPrivileges.Items[SelectedIndex].ToString()))
				{
					return System.Convert.ToInt32(objPvlgInfo.stPrvlgNameID.iEntityId);
				}
			}
			return -1;
		}

		private void m_txtRoleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Skipped while the mouse is over Close, so a user heading for Close is not held back
			// by the length checks.
			if(this.m_blnCancelClicked == false)
			{
				if(m_txtRoleName.Text.Trim().Length <= 0)
				{
				MessageBox.Show(this.m_strRole +" Name can not be null. Please enter "+m_strRole+" name.","Edit "+m_strRole);
				// Cancelling keeps focus in the box; the text is then cleared, so the user has to
				// type the name again.
				e.Cancel=true;
				this.m_txtRoleName.Focus();
				this.m_txtRoleName.SelectAll();
				m_txtRoleName.Clear();
				}
				else if(m_txtRoleName.Text.Trim().Length > UMEditRoleForm.MAX_ROLE_LENGTH)
				{
					MessageBox.Show(m_strRole+" Name can not be more than " + UMEditRoleForm.MAX_ROLE_LENGTH.ToString() + " char long. Please reenter "+m_strRole+" name.","Edit "+m_strRole);
					e.Cancel=true;
					this.m_txtRoleName.Focus();
					this.m_txtRoleName.SelectAll();
					m_txtRoleName.Clear();
				}
			}
		}

		/// <summary>
		/// MouseEnter fires before the click moves focus, so the flag is already set when
		/// Validating runs.
		/// </summary>
		private void m_btnClose_MouseEnter(object sender, EventArgs e)
		{
			this.m_blnCancelClicked = true;
		}

		private void m_btnClose_MouseLeave(object sender, EventArgs e)
		{
			this.m_blnCancelClicked = false;
		}

        private void UMEditRoleForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }
	  #endregion

    }
}
