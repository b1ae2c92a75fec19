/*
 * Lets a user name a new role, move privilege names between an "all" list and a "selected" list,
 * and create the role through the server handler. AddNewClicked resets the inputs and fills the
 * left list from the MDI parent's privilege dictionary. Save checks the name and the selection,
 * maps each selected name back to its numeric id through that same dictionary, and calls
 * CreateRole. After a successful create, or on Close, the parent's m_SaveRoleNew_Click is called
 * with an empty string. A flag set while the pointer is over Close lets focus leave the name box
 * without its Validating check firing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace User_Management_Screens
{
	/// <summary>
	/// Sumary description for UMNewRoleForm.
	/// </summary>
	public class UMNewRoleForm : UMBaseForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox m_txtRoleName;
		private System.Windows.Forms.ListBox m_listAllPrivileges;
		private System.Windows.Forms.ListBox m_listSelectedPrivileges;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Button m_btnRemoveAll;
		private System.Windows.Forms.Button m_btnRemove;
		private System.Windows.Forms.Button m_btnAddAll;
		private System.Windows.Forms.Label label4;

		private CServerHandler m_objServerHandler; 
		private UMMainForm m_parentForm;
		/// <summary>
		/// Defaults used in labels, captions and message boxes unless the constructor receives
		/// non-empty replacements.
		/// </summary>
		private string m_strRole = "Role";
		private string m_strRoleManager = "Role Manager";
		
		/// <summary>
		/// True only while the mouse is over the Close button, so m_txtRoleName_Validating can let
		/// focus go to Close without reporting an empty or overlong name.
		/// </summary>
		private bool m_blnCancelClicked;//to check whether cance has been clicked
		public System.Collections.ArrayList m_arrAllPrivileges;
		public System.Collections.ArrayList m_arrSelectedPrivileges;
		private System.Windows.Forms.Label labelStar;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Compared against the trimmed name, both in Save and in the name box's Validating
		/// handler.
		/// </summary>
		private static readonly int MAX_ROLE_LENGTH =25;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The custom names are applied before InitializeComponent because the designer code reads
		/// m_strRole and m_strRoleManager into the label and group box text once; values set
		/// afterwards would not appear there.
		/// </summary>
		public UMNewRoleForm(CServerHandler pHCMServer, string strRoleName,string strRoleManagerName)
		{
			if (strRoleName != null && strRoleName !="")
			{
				m_strRole = strRoleName;
			}
			if (strRoleManagerName != null && strRoleManagerName != "")
			{
				// The manager name gets two trailing spaces before it becomes the group box
				// caption.
				m_strRoleManager = strRoleManagerName + "  ";
			}

			// A null server handler throws before any controls are built.
			if(pHCMServer == null) 
				throw new ArgumentNullException();

			InitializeComponent();
			m_objServerHandler = pHCMServer;
			m_blnCancelClicked=false;
			m_arrAllPrivileges = new ArrayList();
			m_arrSelectedPrivileges = new ArrayList();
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
			this.label1 = new System.Windows.Forms.Label();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_btnRemoveAll = new System.Windows.Forms.Button();
			this.m_btnRemove = new System.Windows.Forms.Button();
			this.m_btnAddAll = new System.Windows.Forms.Button();
			this.m_txtRoleName = new System.Windows.Forms.TextBox();
			this.m_listAllPrivileges = new System.Windows.Forms.ListBox();
			this.m_listSelectedPrivileges = new System.Windows.Forms.ListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.labelStar = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_gpDispRole.SuspendLayout();
			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.Controls.Add(this.label2);
			this.m_gpDispRole.Controls.Add(this.labelStar);
			this.m_gpDispRole.Controls.Add(this.label4);
			this.m_gpDispRole.Controls.Add(this.label1);
			this.m_gpDispRole.Controls.Add(this.label3);
			this.m_gpDispRole.Controls.Add(this.label5);
			this.m_gpDispRole.Controls.Add(this.m_txtRoleName);
			this.m_gpDispRole.Controls.Add(this.m_listAllPrivileges);
			this.m_gpDispRole.Controls.Add(this.m_listSelectedPrivileges);
			this.m_gpDispRole.Controls.Add(this.m_btnAdd);
			this.m_gpDispRole.Controls.Add(this.m_btnRemoveAll);
			this.m_gpDispRole.Controls.Add(this.m_btnRemove);
			this.m_gpDispRole.Controls.Add(this.m_btnAddAll);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Text = this.m_strRoleManager;
			this.panel1.Name = "panel1";
			this.m_btnView.Name = "m_btnView";
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnEdit.Enabled = false;
			this.m_btnEdit.Name = "m_btnEdit";
			this.m_btnDelete.Enabled = false;
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			this.m_btnClose.MouseEnter += new System.EventHandler(this.m_btnClose_MouseEnter);
			this.m_btnClose.MouseLeave += new System.EventHandler(this.m_btnClose_MouseLeave);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(24, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = m_strRole + " :" ;
			this.label1.AutoSize = true;
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnAdd.Location = new System.Drawing.Point(248, 144);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(48, 24);
			this.m_btnAdd.TabIndex = 3;
			this.m_btnAdd.Text = ">";
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(24, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "All Privileges :" ;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(328, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Selected Privileges :" ;
			// 
			// m_btnRemoveAll
			// 
			this.m_btnRemoveAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnRemoveAll.Location = new System.Drawing.Point(248, 176);
			this.m_btnRemoveAll.Name = "m_btnRemoveAll";
			this.m_btnRemoveAll.Size = new System.Drawing.Size(48, 24);
			this.m_btnRemoveAll.TabIndex = 4;
			this.m_btnRemoveAll.Text = "<<" ;
			this.m_btnRemoveAll.Click += new System.EventHandler(this.m_btnRemoveAll_Click);
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnRemove.Location = new System.Drawing.Point(248, 208);
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Size = new System.Drawing.Size(48, 24);
			this.m_btnRemove.TabIndex = 5;
			this.m_btnRemove.Text = "<" ;
			this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
			// 
			// m_btnAddAll
			// 
			this.m_btnAddAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_btnAddAll.Location = new System.Drawing.Point(248, 112);
			this.m_btnAddAll.Name = "m_btnAddAll";
			this.m_btnAddAll.Size = new System.Drawing.Size(48, 24);
			this.m_btnAddAll.TabIndex = 2;
			this.m_btnAddAll.Text = ">>" ;
			this.m_btnAddAll.Click += new System.EventHandler(this.m_btnAddAll_Click);
			// 
			// m_txtRoleName
			// 
			this.m_txtRoleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_txtRoleName.Location = new System.Drawing.Point(152, 40);
			this.m_txtRoleName.Name = "m_txtRoleName";
			this.m_txtRoleName.Size = new System.Drawing.Size(216, 20);
			this.m_txtRoleName.TabIndex = 6;
			this.m_txtRoleName.Text = "textBox1" ;
			this.m_txtRoleName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtRoleName_Validating);
			// 
			// m_listAllPrivileges
			// 
			this.m_listAllPrivileges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listAllPrivileges.Location = new System.Drawing.Point(24, 112);
			this.m_listAllPrivileges.Name = "m_listAllPrivileges";
			this.m_listAllPrivileges.Size = new System.Drawing.Size(192, 121);
			this.m_listAllPrivileges.TabIndex = 0;
			// 
			// m_listSelectedPrivileges
			// 
			this.m_listSelectedPrivileges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_listSelectedPrivileges.Location = new System.Drawing.Point(328, 112);
			this.m_listSelectedPrivileges.Name = "m_listSelectedPrivileges";
			this.m_listSelectedPrivileges.Size = new System.Drawing.Size(192, 121);
			this.m_listSelectedPrivileges.TabIndex = 1;
			this.m_listSelectedPrivileges.Validating += new System.ComponentModel.CancelEventHandler(this.m_listSelectedPrivileges_Validating);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(368, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(8, 8);
			this.label4.TabIndex = 20;
			this.label4.Text = "*";
			// 
			// labelStar
			// 
			this.labelStar.Location = new System.Drawing.Point(8, 312);
			this.labelStar.Name = "labelStar";
			this.labelStar.Size = new System.Drawing.Size(8, 8);
			this.labelStar.TabIndex = 21;
			this.labelStar.Text = "* ";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 312);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 22;
			this.label2.Text = " Mandatory  field";
			// 
			// UMNewRoleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 419);
			this.Name = "UMNewRoleForm";
			this.Load += new System.EventHandler(this.UMNewRoleForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UMNewRoleForm_HelpRequested);
			this.m_gpDispRole.ResumeLayout(false);
		}
		#endregion
		private void UMNewRoleForm_Load(object sender, System.EventArgs e)
		{
			panel1.Hide();
		}//end of method UMNewRoleForm_Load

		/// <summary>
		/// Clears the selected list and the name, then refills the available list and puts a prompt
		/// in the name box; returns 0 regardless of input.
		/// </summary>
		public int AddNewClicked(string ErrorString)
		{
			m_listSelectedPrivileges.Items.Clear();
			m_txtRoleName.Text="";
			FillUMNewRoleData();
			m_txtRoleName.Focus();
			return 0;
		}

		/// <summary>
		/// This method gets all the Privileges from the UMMainForm and then add the Privileges names in the list box m_listAllPrivileges
		/// </summary>
		private void FillUMNewRoleData()
		{
			// MdiParent must be a UMMainForm or this cast throws. Save reads m_parentForm before
			// it reassigns it, so this method must run before Save.
			m_parentForm = (UMMainForm)MdiParent;
			m_listAllPrivileges.Items.Clear();
			CPrvlgInfo tmpPrvlgInfo = new CPrvlgInfo();
			
			IDictionaryEnumerator iHashEnum = m_parentForm.m_PriviligesHash.GetEnumerator();
			while (iHashEnum.MoveNext()) 
			{
				tmpPrvlgInfo = (CPrvlgInfo)iHashEnum.Value;
				m_listAllPrivileges.Items.Add(tmpPrvlgInfo.stPrvlgNameID.bstrEntityName);
			}
			// This prompt replaces the empty text set by AddNewClicked; Save rejects it by exact
			// comparison, so both strings must stay in step.
			m_txtRoleName.Text = "Enter " + m_strRole + " Name";
		}//end of method FillUMNewRoleData


		/// <summary>
		/// This method tries to find whether the role name has any special character in it
		/// </summary>
		/// <param name="strRoleName">role name to check</param>
		/// <returns>true if a special character was found</returns>
		private bool ValidateRoleName(string strRoleName)
		{
			// Returns true when a disallowed character is found, not when the name is valid:
			// "Sales Team_1" gives false, while "Sales-Team" gives true because '-' matches. If
			// the regex throws, the result stays false and the name is accepted.
			System.Text.RegularExpressions.Regex regVar;
			bool blnFindSpace=false;
			try
			{
				//Only alphabets, digits, underscore and whitespace are allowed.
				regVar=new System.Text.RegularExpressions.Regex(@"[^A-Za-z0-9_\s]");
				System.Text.RegularExpressions.Match mat = regVar.Match(strRoleName  );
				blnFindSpace=mat.Success ;
			}
			catch(Exception)
			{
			}
			return blnFindSpace; 
		}
		/// <summary>
		/// Validte whether all field are entered corrctly or not. If not display proper error. 
		/// Create the object of privilege structure and add the  privileges
		/// Call the Addd role methods from Clr server to a add the new role
		/// </summary>
		private void m_btnSave_Click(object sender, System.EventArgs e)
		{
			// A blank name and the unchanged prompt text are both rejected.
			if(m_txtRoleName.Text.Trim().Length ==0 || m_txtRoleName.Text == "Enter " + m_strRole + " Name")
			{
				MessageBox.Show(m_strRole + " name can not be null. Please enter the " + m_strRole + " Name", "New " + m_strRole);
				m_txtRoleName.Focus();
				return ;
			}
			else if(m_txtRoleName.Text.Trim().Length > MAX_ROLE_LENGTH)
			{
				MessageBox.Show(m_strRole +" Name can not be this long. Maximum string length allowed is " + MAX_ROLE_LENGTH, "New " + m_strRole);
				m_txtRoleName.Focus();
				return;
			}
			if(ValidateRoleName(m_txtRoleName.Text.Trim()))
			{
				MessageBox.Show("Enter the Valid "+ m_strRole + " name which doesn't contains any special characters", "New " + m_strRole);
				m_txtRoleName.Focus();
				return; 
			}
			else if(m_listSelectedPrivileges.Items.Count <= 0)
			{
				MessageBox.Show("The "+ m_strRole +" must have priviliges. Please select the priviliges for the "+ m_strRole +".", "New " + m_strRole);
				return ;
			}
			
			try
			{
				ArrayList objRoles = UserManagement.GlobalMethods.GetAllRoles();
				if(objRoles != null)
				{
					foreach(UserManagement.Role objrole in objRoles)
					{
						// The upper-cased comparison makes the duplicate check case-insensitive:
						// "sales" is refused when "SALES" already exists.
						if(objrole.Name.Equals(m_txtRoleName.Text.Trim())||objrole.Name.ToUpper().Equals(m_txtRoleName.Text.Trim().ToUpper()))
						{
							MessageBox.Show("The " + m_strRole + " name already exist. Please give a new " +m_strRole +" name", "New "+ m_strRole); 
							m_txtRoleName.Focus();
							return;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure while reading existing roles stops the save after showing its
				// message.
				MessageBox.Show(ex.Message);
				return;
			}

			//Admin previllege can only be assigned to Admin Role and not to other Roles
			for(int i=0; i < m_listSelectedPrivileges.Items.Count ; i++)
			{
				// Case-insensitive, so "Admin" or "admin" in the selected list also blocks the
				// save.
				if(m_listSelectedPrivileges.Items[i].ToString().ToUpper() == "ADMIN")
				{
					MessageBox.Show("Admin previllege can only be assigned to Admin Role and not to other Roles");
					return;
				}
			}//end of for loop

			// Parallel to the selected list: slot i receives the id of the i-th selected name, or
			// stays 0 when no dictionary entry has that name.
			int[]iPrivilgeIds = new int[m_listSelectedPrivileges.Items.Count];
			stNameIdInfo	stEntityidNames = new stNameIdInfo();
			stContradictingPrivilegeInfo[]	stTargetDeletedPrivilesInfo = null;

			// The checks above use the trimmed text, but the name stored here is the box's raw
			// text.
			stEntityidNames.bstrEntityName = m_txtRoleName.Text;
			
			CPrvlgInfo tmpPrvlgInfo = new CPrvlgInfo();
			
			IDictionaryEnumerator Enum = m_parentForm.m_PriviligesHash.GetEnumerator();
			
			try
			{
				for(int i =0 ; i < m_listSelectedPrivileges.Items.Count; i++)
				{
					// Linear scan of the dictionary for each selected name. Reset rewinds the
					// enumerator afterwards; without it, every later name would start from where
					// the last match stopped.
					while (Enum.MoveNext()) 
					{
						tmpPrvlgInfo = (CPrvlgInfo)Enum.Value;
						if(tmpPrvlgInfo.stPrvlgNameID.bstrEntityName.Equals(m_listSelectedPrivileges.Items[i].ToString()))
						{
							iPrivilgeIds[i] = Convert.ToInt32(tmpPrvlgInfo.stPrvlgNameID.iEntityId);
							break;
						}
					}
					Enum.Reset();
				}
				// A false result leaves the form open and shows no message from here.
				if(m_objServerHandler.CreateRole(ref stEntityidNames,iPrivilgeIds,ref stTargetDeletedPrivilesInfo) ==false)
				{
					return;
				}
				m_parentForm  = (UMMainForm)MdiParent;
				// Same parent call as Close, made only after CreateRole succeeds.
				m_parentForm.m_SaveRoleNew_Click(string.Empty);
				
			}
	
			catch (Exception excp)
			{
				MessageBox.Show("Fails while creating New " + m_strRole + " \nDetails - " + excp.ToString(), "New " + m_strRole); 
			}
		}//end of method m_btnSave_Click

		private void m_btnAddAll_Click(object sender, System.EventArgs e)
		{
			if(m_listAllPrivileges.Items.Count > 0)
			{
				// Copies every entry to the selected list, then empties the source, so each name
				// stays in exactly one list.
				m_listSelectedPrivileges.Items.AddRange(m_listAllPrivileges.Items);
				m_listAllPrivileges.Items.Clear();
			}
		}//end of method m_btnAddAll_Click

		private void m_btnRemoveAll_Click(object sender, System.EventArgs e)
		{
			if(m_listSelectedPrivileges.Items.Count > 0)
			{
				m_listAllPrivileges.Items.AddRange(m_listSelectedPrivileges.Items);
				m_listSelectedPrivileges.Items.Clear();
			}
		}//end of method m_btnRemoveAll_Click

		private void m_btnRemove_Click(object sender, System.EventArgs e)
		{
			if (m_listSelectedPrivileges.SelectedIndex == -1)
			{ 
				return;
			}
			else
			{
				// Remove deletes the first item equal to the selection, after the item has been
				// added to the other list.
				m_listAllPrivileges.Items.Add(m_listSelectedPrivileges.SelectedItem);
				m_listSelectedPrivileges.Items.Remove(m_listSelectedPrivileges.SelectedItem);
			}
		}//end of method m_btnRemove_Click

		private void m_btnAdd_Click(object sender, System.EventArgs e)
		{
			int index = m_listAllPrivileges.SelectedIndex;
			if (index == -1)
			{
				return;
			}
			m_listSelectedPrivileges.Items.Add(m_listAllPrivileges.SelectedItem);
			m_listAllPrivileges.Items.Remove(m_listAllPrivileges.SelectedItem);
		}//end of method m_btnAdd_Click

		

		/// <summary>
		/// Setting e.Cancel keeps focus in the box; the text is then cleared, so the user retypes
		/// the name from empty.
		/// </summary>
		private void m_txtRoleName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_blnCancelClicked)
			{
				return;
			}
			if(m_txtRoleName.Text.Trim().Length<=0 )
			{
				MessageBox.Show(m_strRole + " Name can not be null. Please enter " +m_strRole +" name.", "New "+ m_strRole);
				e.Cancel = true;
				m_txtRoleName.Focus();
				m_txtRoleName.SelectAll();
				m_txtRoleName.Clear();
			}
			else if(m_txtRoleName.Text.Trim().Length > MAX_ROLE_LENGTH)
			{
				MessageBox.Show(m_strRole +" Name cannot be more than "+ MAX_ROLE_LENGTH + " char long. Please reenter " +m_strRole +" name.", "New "+ m_strRole);
				e.Cancel = true;
				m_txtRoleName.Focus();
				m_txtRoleName.SelectAll();
				m_txtRoleName.Clear();
			}
		}//end of method m_txtRoleName_Validating

		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			m_parentForm  = (UMMainForm)MdiParent;
			m_parentForm.m_SaveRoleNew_Click(string.Empty);
		}//end of method m_btnClosse_Click

		/// <summary>
		/// Leaving the selected list empty cancels the focus change and moves focus to the
		/// "&gt;&gt;" button.
		/// </summary>
		private void m_listSelectedPrivileges_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(m_listSelectedPrivileges.Items.Count <= 0)
			{
				MessageBox.Show("Please select the Privileges to be assigned to the " + m_strRole, "New " + m_strRole);
				m_btnAddAll.Focus();
				e.Cancel = true;
			}
		}//end of method m_listSelectedPrivileges_Validating

		/// <summary>
		/// Set before a click can move focus, so the name box's Validating handler sees it and
		/// returns early.
		/// </summary>
		private void m_btnClose_MouseEnter(object sender, System.EventArgs e)
		{
			m_blnCancelClicked=true;
		}//end of method m_btnClose_MouseEnter

		private void m_btnClose_MouseLeave(object sender, System.EventArgs e)
		{
			m_blnCancelClicked=false;
		}//end of method m_btnClose_MouseLeave

		private void UMNewRoleForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
		}
		
	}//end of class UMNewRoleForm
}//end of namespace User_Management_Screens
