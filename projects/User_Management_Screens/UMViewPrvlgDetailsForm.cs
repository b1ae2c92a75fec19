/*
 * Shows one stored privilege read-only in an MDI child form: a name, a description, and a tree of
 * entities (with their properties and events), views and tool functionalities, plus check boxes
 * for the permissions of the selected node. ViewDetailsClicked drives the flow. It clears earlier
 * state, decodes the privilege's byte array into records, indexes the console's admin records by
 * name, and builds the tree. While building the tree it merges each decoded record into the
 * matching admin record and stores the result in the selection hashtables. The AfterSelect handler
 * then reads those hashtables by node text to set the check boxes. The action group box stays
 * disabled, so the check boxes only display values.
 */
#region System namespace

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace User_Management_Screens
{
	/// <summary>
	/// This class is used to open the form UMViewPrvlgDetails.
	/// </summary>
	public class  UMViewPrvlgDetailsForm : UMBaseForm
	{
		/// <summary>
		/// Hash List of Entity Infos
		/// </summary>
		public Hashtable m_hashEntityList;
		/// <summary>
		/// Hash List of View Infos
		/// </summary>
		public Hashtable m_hashViewList;
		/// <summary>
		/// Hash list of TF Infos
		/// </summary>
		public Hashtable m_hashTFList;
		/// <summary>
		/// Hash List of Selected Entity Infos in the UI 
		/// </summary>
		public Hashtable m_HashEntInfoArr;
		/// <summary>
		/// Hash List of Selected View Infos in the UI
		/// </summary>
		public Hashtable m_HashViewInfoArr;
		/// <summary>
		/// Hash List of Selected TF Infos in the UI
		/// </summary>
		public Hashtable m_HashTFInfoArr;
		
		/// <summary>
		/// Array List to remember the order of Entity Infos in the UI
		/// </summary>
		protected ArrayList m_strEntityList;
		/// <summary>
		/// Names of views in the order they were added to the view selection hashtable.
		/// </summary>
		protected ArrayList m_strViewList;
		/// <summary>
		/// Names of tool functionalities in the order they were added to the tool-functionality
		/// selection hashtable.
		/// </summary>
		protected ArrayList m_strTFList;

		protected CEntityInfo[]        objStEntityCol;
		protected CViewInfo[]          objStViewCol;
		protected BRISARIAInfo[]            objStTFCol;

		/// <summary>
		/// Records decoded from the privilege byte array, in byte-array order;
		/// PopulateTreeViewWithPrvlgUIDetails walks this list to build the tree.
		/// </summary>
		protected ArrayList    objDecodeRecList;

		/// <summary>
		/// Raw privilege layout bytes taken from the selected privilege and read by
		/// DecodePrvlgDetails; CleanUp drops the reference before each new view.
		/// </summary>
		protected byte[]       objPrvlgStructArrFromDb;
		
		protected CServerHandler m_objServerHandler;
		/// <summary>
		/// Set from MdiParent each time details are shown or the form is closed, so the form must
		/// be hosted as an MDI child of UMMainForm.
		/// </summary>
		protected UMMainForm m_parentForm;
		//Property string field names
		private string m_strPrivilege = "Privilege";
		private string m_strPrivilegeManager = "Privilege Manager";

		private TabPage m_tabPageTF;
		private TabPage m_tabPageEntity;
		private Label label2;
		private Label label1;
		protected TextBox m_txtBoxPrvlgDesc;
		protected TextBox m_txtBoxPrvlgName;
		protected GroupBox m_grpBoxAction;
		protected CheckBox m_chkBoxSubscribe;
		protected CheckBox m_chkBoxRaise;
		protected CheckBox m_chkBoxWrite;
		protected CheckBox m_chkBoxRead;
		protected TreeView m_treeViewEntity;
		protected TabControl m_tabViewPvlg;
		protected CheckBox m_chkBoxVisible;
		protected CheckBox m_chkBoxInvoke;
		private Label label3;
		private Label labelStar;
		private Label label4;
		private Label label5;

		/// <summary>
		/// Width of the record-type tag in bytes; the decoder skips this many bytes before reading
		/// each record's fields.
		/// </summary>
		protected int iRecordTypeSize = 1;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The captions are replaced before InitializeComponent runs because the designer code
		/// copies them into the group box, tab page and label texts. Passing null or "" keeps
		/// "Privilege" and "Privilege Manager". A null server handler throws before any control is
		/// built.
		/// </summary>
		public UMViewPrvlgDetailsForm(CServerHandler pHCMServer,string strPrivilege,string strPrivilegeManager)
		{
			// This Call is required by designer
			if(strPrivilege != null && strPrivilege != "")
			{
				m_strPrivilege = strPrivilege;
			}
			if(strPrivilegeManager != null && strPrivilegeManager != "")
			{
				m_strPrivilegeManager = strPrivilegeManager;
			}
			if(pHCMServer == null)
			{
				throw new System.ArgumentNullException();
			}
			InitializeComponent();

			m_objServerHandler    = pHCMServer;

			// The six hashtables and three order lists are created once here and later only
			// cleared, never replaced, so CleanUp can rely on them being non-null.
			m_HashEntInfoArr       = new Hashtable();
			m_HashViewInfoArr      = new Hashtable();
			m_HashTFInfoArr        = new Hashtable();

			m_hashEntityList       = new Hashtable();
			m_hashViewList         = new Hashtable();
			m_hashTFList           = new Hashtable();

			m_strEntityList        = new ArrayList();
			m_strViewList          = new ArrayList();
			m_strTFList            = new ArrayList();


		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on explicit disposal, then lets the base form
			// release its own resources.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method initializes the various controls of the cpnsole.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_tabPageTF = new System.Windows.Forms.TabPage();
			this.m_tabPageEntity = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_txtBoxPrvlgDesc = new System.Windows.Forms.TextBox();
			this.m_txtBoxPrvlgName = new System.Windows.Forms.TextBox();
			this.m_grpBoxAction = new System.Windows.Forms.GroupBox();
			this.m_chkBoxInvoke = new System.Windows.Forms.CheckBox();
			this.m_chkBoxVisible = new System.Windows.Forms.CheckBox();
			this.m_chkBoxRaise = new System.Windows.Forms.CheckBox();
			this.m_chkBoxWrite = new System.Windows.Forms.CheckBox();
			this.m_chkBoxRead = new System.Windows.Forms.CheckBox();
			this.m_chkBoxSubscribe = new System.Windows.Forms.CheckBox();
			this.m_treeViewEntity = new System.Windows.Forms.TreeView();
			this.m_tabViewPvlg = new System.Windows.Forms.TabControl();
			this.label3 = new System.Windows.Forms.Label();
			this.labelStar = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_gpDispRole.SuspendLayout();
			this.panel1.SuspendLayout();
			this.m_tabPageEntity.SuspendLayout();
			this.m_grpBoxAction.SuspendLayout();
			this.m_tabViewPvlg.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_gpDispRole
			// 
			this.m_gpDispRole.Controls.Add(this.m_tabViewPvlg);
			this.m_gpDispRole.Name = "m_gpDispRole";
			this.m_gpDispRole.Text = m_strPrivilegeManager;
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
			this.m_btnSave.Name = "m_btnSave";
			// 
			// m_btnClose
			// 
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_tabPageTF
			// 
			this.m_tabPageTF.Location = new System.Drawing.Point(0, 0);
			this.m_tabPageTF.Name = "m_tabPageTF";
			this.m_tabPageTF.TabIndex = 0;
			// 
			// m_tabPageEntity
			// 
			this.m_tabPageEntity.Controls.Add(this.label5);
			this.m_tabPageEntity.Controls.Add(this.label4);
			this.m_tabPageEntity.Controls.Add(this.label3);
			this.m_tabPageEntity.Controls.Add(this.labelStar);
			this.m_tabPageEntity.Controls.Add(this.label2);
			this.m_tabPageEntity.Controls.Add(this.label1);
			this.m_tabPageEntity.Controls.Add(this.m_txtBoxPrvlgDesc);
			this.m_tabPageEntity.Controls.Add(this.m_txtBoxPrvlgName);
			this.m_tabPageEntity.Controls.Add(this.m_grpBoxAction);
			this.m_tabPageEntity.Controls.Add(this.m_treeViewEntity);
			this.m_tabPageEntity.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_tabPageEntity.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageEntity.Name = "m_tabPageEntity";
			this.m_tabPageEntity.Size = new System.Drawing.Size(520, 279);
			this.m_tabPageEntity.TabIndex = 2;
			this.m_tabPageEntity.Text = m_strPrivilege + " Information";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Description:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 32);
			this.label1.TabIndex = 4;
			this.label1.Text = m_strPrivilege + " Name:";
			// 
			// m_txtBoxPrvlgDesc
			// 
			this.m_txtBoxPrvlgDesc.Location = new System.Drawing.Point(104, 56);
			this.m_txtBoxPrvlgDesc.Name = "m_txtBoxPrvlgDesc";
			this.m_txtBoxPrvlgDesc.Size = new System.Drawing.Size(80, 20);
			this.m_txtBoxPrvlgDesc.TabIndex = 3;
			this.m_txtBoxPrvlgDesc.Text = "textBox2";
			// 
			// m_txtBoxPrvlgName
			// 
			this.m_txtBoxPrvlgName.Location = new System.Drawing.Point(104, 24);
			this.m_txtBoxPrvlgName.Name = "m_txtBoxPrvlgName";
			this.m_txtBoxPrvlgName.Size = new System.Drawing.Size(80, 20);
			this.m_txtBoxPrvlgName.TabIndex = 2;
			this.m_txtBoxPrvlgName.Text = "textBox1";
			// 
			// m_grpBoxAction
			// 
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxInvoke);
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxVisible);
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxRaise);
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxWrite);
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxRead);
			this.m_grpBoxAction.Controls.Add(this.m_chkBoxSubscribe);
			this.m_grpBoxAction.Enabled = false;
			this.m_grpBoxAction.Location = new System.Drawing.Point(408, 11);
			this.m_grpBoxAction.Name = "m_grpBoxAction";
			this.m_grpBoxAction.Size = new System.Drawing.Size(104, 157);
			this.m_grpBoxAction.TabIndex = 1;
			this.m_grpBoxAction.TabStop = false;
			this.m_grpBoxAction.Text = "Actions";
			// 
			// m_chkBoxInvoke
			// 
			this.m_chkBoxInvoke.Location = new System.Drawing.Point(16, 120);
			this.m_chkBoxInvoke.Name = "m_chkBoxInvoke";
			this.m_chkBoxInvoke.Size = new System.Drawing.Size(72, 24);
			this.m_chkBoxInvoke.TabIndex = 5;
			this.m_chkBoxInvoke.Text = "Invoke";
			// 
			// m_chkBoxVisible
			// 
			this.m_chkBoxVisible.Location = new System.Drawing.Point(16, 96);
			this.m_chkBoxVisible.Name = "m_chkBoxVisible";
			this.m_chkBoxVisible.Size = new System.Drawing.Size(80, 24);
			this.m_chkBoxVisible.TabIndex = 4;
			this.m_chkBoxVisible.Text = "Visible";
			// 
			// m_chkBoxRaise
			// 
			this.m_chkBoxRaise.Location = new System.Drawing.Point(16, 72);
			this.m_chkBoxRaise.Name = "m_chkBoxRaise";
			this.m_chkBoxRaise.Size = new System.Drawing.Size(72, 24);
			this.m_chkBoxRaise.TabIndex = 2;
			this.m_chkBoxRaise.Text = "Raise";
			// 
			// m_chkBoxWrite
			// 
			this.m_chkBoxWrite.Location = new System.Drawing.Point(16, 48);
			this.m_chkBoxWrite.Name = "m_chkBoxWrite";
			this.m_chkBoxWrite.Size = new System.Drawing.Size(64, 24);
			this.m_chkBoxWrite.TabIndex = 1;
			this.m_chkBoxWrite.Text = "Write";
			// 
			// m_chkBoxRead
			// 
			this.m_chkBoxRead.Location = new System.Drawing.Point(16, 24);
			this.m_chkBoxRead.Name = "m_chkBoxRead";
			this.m_chkBoxRead.Size = new System.Drawing.Size(64, 24);
			this.m_chkBoxRead.TabIndex = 0;
			this.m_chkBoxRead.Text = "Read";
			// 
			// m_chkBoxSubscribe
			// 
			this.m_chkBoxSubscribe.Location = new System.Drawing.Point(16, 96);
			this.m_chkBoxSubscribe.Name = "m_chkBoxSubscribe";
			this.m_chkBoxSubscribe.Size = new System.Drawing.Size(80, 24);
			this.m_chkBoxSubscribe.TabIndex = 3;
			this.m_chkBoxSubscribe.Text = "Subscribe";
			// 
			// m_treeViewEntity
			// 
			this.m_treeViewEntity.ImageIndex = -1;
			this.m_treeViewEntity.Location = new System.Drawing.Point(192, 16);
			this.m_treeViewEntity.Name = "m_treeViewEntity";
			this.m_treeViewEntity.SelectedImageIndex = -1;
			this.m_treeViewEntity.Size = new System.Drawing.Size(208, 248);
			this.m_treeViewEntity.TabIndex = 0;
			this.m_treeViewEntity.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewEntity_AfterSelect);
			// 
			// m_tabViewPvlg
			// 
			this.m_tabViewPvlg.Controls.Add(this.m_tabPageEntity);
			this.m_tabViewPvlg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_tabViewPvlg.ForeColor = System.Drawing.SystemColors.WindowText;
			this.m_tabViewPvlg.ItemSize = new System.Drawing.Size(93, 18);
			this.m_tabViewPvlg.Location = new System.Drawing.Point(24, 16);
			this.m_tabViewPvlg.Name = "m_tabViewPvlg";
			this.m_tabViewPvlg.SelectedIndex = 0;
			this.m_tabViewPvlg.Size = new System.Drawing.Size(528, 305);
			this.m_tabViewPvlg.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 256);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 26;
			this.label3.Text = " Mandatory  field";
			// 
			// labelStar
			// 
			this.labelStar.Location = new System.Drawing.Point(8, 256);
			this.labelStar.Name = "labelStar";
			this.labelStar.Size = new System.Drawing.Size(8, 8);
			this.labelStar.TabIndex = 25;
			this.labelStar.Text = "* ";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(184, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(8, 8);
			this.label4.TabIndex = 27;
			this.label4.Text = "* ";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(184, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(8, 8);
			this.label5.TabIndex = 28;
			this.label5.Text = "* ";
			// 
			// UMViewPrvlgDetailsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "UMViewPrvlgDetailsForm";
			this.Load += new System.EventHandler(this.UMViewPrvlgDetailsForm_Load);
			this.m_gpDispRole.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.m_tabPageEntity.ResumeLayout(false);
			this.m_grpBoxAction.ResumeLayout(false);
			this.m_tabViewPvlg.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		#endregion

		/// <summary>
		/// Hides the button panel and the Save button, so this form offers no editing path. It
		/// first shows every action check box; ViewDetailsClicked and the tree handlers later hide
		/// the ones that do not apply.
		/// </summary>
		private void UMViewPrvlgDetailsForm_Load(object sender, System.EventArgs e)
		{
			// Hide the panel that contains the buttons
			panel1.Hide();
			m_btnSave.Hide();

			//Properties-Entity pair
			m_chkBoxRaise.Visible     = true;
			m_chkBoxRead.Visible      = true;
			m_chkBoxSubscribe.Visible = true;
			m_chkBoxInvoke.Visible    = true;
			m_chkBoxVisible.Visible   = true;
			m_chkBoxWrite.Visible     = true;

			// The group stays disabled, so the check boxes reflect stored permissions without
			// accepting user changes.
			m_grpBoxAction.Enabled = false;
		}

		/// <summary>
		/// Returns -1 for a negative id or for any exception, and 0 on success. The privilege is
		/// looked up in the parent's m_PriviligesHash with a UInt32 key, so id 7 is looked up as
		/// 7u. If the id is missing, the cast yields null, reading bytPrvlgUIDetails throws, and
		/// the catch shows the message and returns -1.
		/// </summary>
		public int ViewDetailsClicked(int iPvlgId,string Errorstring)
		{
			if(iPvlgId < 0)
			{
				return -1;
			}

			// The cast throws InvalidCastException when the MDI parent is not a UMMainForm; that
			// happens before the try block, so it reaches the caller.
			m_parentForm = (UMMainForm)MdiParent;            
			try
			{
				CPrvlgInfo stPrvlgInfo = new CPrvlgInfo();
				
				stPrvlgInfo = (CPrvlgInfo)m_parentForm.m_PriviligesHash[Convert.ToUInt32(iPvlgId)];
				
				//Clean up the data before reuse
				CleanUp();

				//Get the byte array of all the elements from the privilege structure
				objPrvlgStructArrFromDb = stPrvlgInfo.bytPrvlgUIDetails;
				//Decode the byte array
				DecodePrvlgDetails();

				//get all entity ,view ,tf general info from um mgt console
				ArrayList objAdminPrvlgList = (ArrayList)UMMainForm.objAdminPrvlgList;

				// Fill hash lists from the data in admin 
				// so that permissions are overridden correctly.
				FillHashListsWithAdminData(objAdminPrvlgList);

				// This step must follow FillHashListsWithAdminData. Building the tree calls the
				// Get*FromAdminList methods, which search m_hashEntityList, m_hashViewList and
				// m_hashTFList; if those were empty, every record would fall back to a blank info
				// object.
				PopulatePrivilegeDetailsInUI(stPrvlgInfo.stPrvlgNameID.bstrEntityName,
					stPrvlgInfo.strDescription);

				// Subscribe shares its screen position with the Visible box, so it is hidden here;
				// the tree handlers show it again only for entities and events.
				m_chkBoxSubscribe.Visible = false;
								
				// The parent form can rename the Visible, Raise and Invoke captions; blank or
				// whitespace-only names keep the designer captions.
				if(m_parentForm.m_strViewActionName != null && m_parentForm.m_strViewActionName.Trim().Length != 0)
				{
					m_chkBoxVisible.Text  = m_parentForm.m_strViewActionName;
				}
				if(m_parentForm.m_strEntityEventName != null && m_parentForm.m_strEntityEventName.Trim().Length != 0)
				{
					m_chkBoxRaise.Text   = m_parentForm.m_strEntityEventName;
				}
				if(m_parentForm.m_strTFActionName != null && m_parentForm.m_strTFActionName.Trim().Length != 0)
				{
					m_chkBoxInvoke.Text  = m_parentForm.m_strTFActionName;
				}

			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				Errorstring = e.ToString();
				return -1;
			}
			return 0;
		}

		#region Private methods

		/// <summary>
		/// This method fills local hashtable instances from the data read from database
		/// </summary>
		/// <param name="objAdminPrvlgList">All privilege data from console</param>
		private void FillHashListsWithAdminData(ArrayList objAdminPrvlgList)
		{
			// A null list leaves the admin hashtables empty. Every later lookup then fails to
			// match, and blank info objects are shown.
			if(objAdminPrvlgList != null)
			{
				PrivilegeRecordType enRecType;
				foreach(object objEntityName in objAdminPrvlgList)
				{
					// GetRecType classifies items by runtime type name and treats any other type
					// as an entity. Such an item makes the entity cast throw, and
					// ViewDetailsClicked's catch handles the exception.
					enRecType = GetRecType(objEntityName);
					switch(enRecType)
					{
						case PrivilegeRecordType.Entity:
							CEntityInfo stEntityInfo = (CEntityInfo)objEntityName;
							// Keys are the record names. When two admin records share a name, only
							// the first is kept; the Contains check stops Hashtable.Add from
							// throwing on the duplicate key.
							if(m_hashEntityList != null && 
								!m_hashEntityList.Contains
								(stEntityInfo.stEntityNameIdInfo.bstrEntityName))
							{
								m_hashEntityList.Add
									(stEntityInfo.stEntityNameIdInfo.bstrEntityName,stEntityInfo);
							}
							break;
						case PrivilegeRecordType.View:
							CViewInfo stViewInfo = (CViewInfo)objEntityName;
							if(m_hashViewList != null && 
								!m_hashViewList.Contains
								(stViewInfo.stViewNameIdInfo.bstrEntityName))
							{
								m_hashViewList.Add
									(stViewInfo.stViewNameIdInfo.bstrEntityName,stViewInfo);
							}
							break;
						case PrivilegeRecordType.TF:
							BRISARIAInfo stTFInfo = (BRISARIAInfo)objEntityName;
							if(m_hashTFList != null && 
								!m_hashTFList.Contains
								(stTFInfo.stTFNameIdInfo.bstrEntityName))
							{
								m_hashTFList.Add
									(stTFInfo.stTFNameIdInfo.bstrEntityName,stTFInfo);
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Entity Info fetched from Privilege DB is overwritten with the info fetched from admin
		/// </summary>
		private CEntityInfo GetEntitityFromAdminList(CEntityInfo stCurrentEntity)
		{
			// Returned as-is when no admin entity has the same type code, so the tree then shows a
			// node built from this default object.
			CEntityInfo stNewEntitityInfo = new CEntityInfo();

			if(m_hashEntityList != null && m_hashEntityList.Count > 0)
			{
				// Matching is by iEntityTypeCode, not by name, because the decoded bytes carry
				// only type codes. The loop does not stop at the first match, so when several
				// admin entries share a code, the last one visited is returned.
				IDictionaryEnumerator hashEntitiesEnum = m_hashEntityList.GetEnumerator();
				while(hashEntitiesEnum.MoveNext())
				{
					CEntityInfo stEntityInfo1 = (CEntityInfo)hashEntitiesEnum.Value;
					if(stEntityInfo1.iEntityTypeCode.Equals
						(stCurrentEntity.iEntityTypeCode))
					{
						stNewEntitityInfo = stEntityInfo1;
						// The entity-level flags come from the decoded privilege, while names,
						// property lists and event lists come from the admin record.
						stNewEntitityInfo.bRaise = stCurrentEntity.bRaise;
						stNewEntitityInfo.bRead = stCurrentEntity.bRead;
						stNewEntitityInfo.bSubscribe = stCurrentEntity.bSubscribe;
						stNewEntitityInfo.bWrite = stCurrentEntity.bWrite;

						// Each admin property takes the permission of the decoded property with
						// the same type code. For example, admin properties with codes 5 and 7 and
						// a decoded list holding only code 5 with Read give 5 = Read and 7 =
						// ReadWrite.
						for(int j=0;j<stNewEntitityInfo.iPropsCount;j++)
						{
							bool propertyFound = false;
							for(int k=0;k<stCurrentEntity.iPropsCount;k++)
							{
								if((stNewEntitityInfo.stArrProperties[j].iPropTypeCode).Equals
									(stCurrentEntity.stArrProperties[k].iPropTypeCode))
								{
									stNewEntitityInfo.stArrProperties[j].objEnumPropPerm = 
										stCurrentEntity.stArrProperties[k].objEnumPropPerm;
									propertyFound = true;
									break;
								}
							}
							//In admin Capabilities has no role in perm for Property 
							if(propertyFound == false)
							{
								stNewEntitityInfo.stArrProperties[j].objEnumPropPerm = 
									PropertyAccessPerm.ReadWrite;
							}
						}
						// Events are merged the same way as properties. An admin event that has no
						// decoded counterpart defaults to RaiseSubscribe.
						for(int j=0;j<stNewEntitityInfo.iEventsCount;j++)
						{
							bool eventFound = false;
							for(int k=0;k<stCurrentEntity.iEventsCount;k++)
							{
								if((stNewEntitityInfo.stArrEvents[j].iEventTypeCode).Equals
									(stCurrentEntity.stArrEvents[k].iEventTypeCode))
								{
									stNewEntitityInfo.stArrEvents[j].objEnumEventPerm = 
										stCurrentEntity.stArrEvents[k].objEnumEventPerm;
									eventFound = true;
									break;
								}
							}
							//In admin Capabilities has no role in perm for Event 
							if(eventFound == false)
							{
								stNewEntitityInfo.stArrEvents[j].objEnumEventPerm = 
									EventAccessPerm.RaiseSubscribe;
							}						
						}
						
						// Fill the hashtable so that it can be used when clicked on the tree
						if(m_HashEntInfoArr != null && m_HashEntInfoArr
							[stNewEntitityInfo.stEntityNameIdInfo.bstrEntityName] == null)
						{
							// Only the first merged entity with a given name is stored. The
							// AfterSelect handler reads this table by tree node text, and
							// m_strEntityList records the insertion order.
							m_HashEntInfoArr.Add(
								stNewEntitityInfo.stEntityNameIdInfo.bstrEntityName,
								stNewEntitityInfo);

							//Array List to remember the order of Entity Infos in UI 
							m_strEntityList.Add(stNewEntitityInfo.stEntityNameIdInfo.bstrEntityName);

						}                                
					}
				}
			}
			return stNewEntitityInfo;
		}

		/// <summary>
		/// View Info fetched from Privilege DB is overwritten with the info from admin
		/// </summary>
		private CViewInfo GetViewFromAdminList(CViewInfo stCurrentView)
		{
			// Returned unchanged when no admin view has the same type code.
			CViewInfo stNewViewInfo = new CViewInfo();

			if(m_hashViewList != null && m_hashViewList.Count > 0)
			{
				IDictionaryEnumerator hashViewsEnum = m_hashViewList.GetEnumerator();
				while(hashViewsEnum.MoveNext())
				{
					CViewInfo stViewInfo1 = (CViewInfo)hashViewsEnum.Value;
					if(stViewInfo1.iViewTypeCode.Equals
						(stCurrentView.iViewTypeCode))
					{
						// Only the visibility value comes from the decoded record; everything else
						// comes from the admin view. As with entities, the loop continues after a
						// match.
						stNewViewInfo = stViewInfo1;
						stNewViewInfo.bVisible = stCurrentView.bVisible;

						// Fill the hashtable so that it can be used when clicked on the tree
						if(m_HashViewInfoArr != null && m_HashViewInfoArr
							[stNewViewInfo.stViewNameIdInfo.bstrEntityName] == null)
						{

							m_HashViewInfoArr.Add(stNewViewInfo.stViewNameIdInfo.bstrEntityName,
								stNewViewInfo);

							//Array List to remember the order of Entity Infos in UI 
							m_strViewList.Add(stNewViewInfo.stViewNameIdInfo.bstrEntityName);							  
						}                                
					}
				}
			}
			return stNewViewInfo;
		}

		/// <summary>
		/// TF Info fetched from Privilege DB is overwritten with the info from admin
		/// </summary>
		private BRISARIAInfo GetTFFromAdminList(BRISARIAInfo stCurrentTF)
		{
			// Returned unchanged when no admin tool functionality has the same type code.
			BRISARIAInfo stNewTFInfo = new BRISARIAInfo();

			if(m_hashTFList != null && m_hashTFList.Count > 0)
			{
				IDictionaryEnumerator hashTFsEnum = m_hashTFList.GetEnumerator();
				while(hashTFsEnum.MoveNext())
				{
					BRISARIAInfo stTFInfo1 = (BRISARIAInfo)hashTFsEnum.Value;
					if(stTFInfo1.iTFTypeCode.Equals
						(stCurrentTF.iTFTypeCode))
					{
						stNewTFInfo = stTFInfo1;
						// Only the invoke value comes from the decoded record. The loop stops at
						// the first match that gets inserted; if that name is already stored,
						// scanning continues and a later match can be returned.
						stNewTFInfo.bInvoke = stCurrentTF.bInvoke;
						// Fill the hashtable so that it can be used when clicked on the tree
						if(m_HashTFInfoArr != null && m_HashTFInfoArr
							[stNewTFInfo.stTFNameIdInfo.bstrEntityName] == null)
						{

							m_HashTFInfoArr.Add(stNewTFInfo.stTFNameIdInfo.bstrEntityName,
								stNewTFInfo);

							//Array List to remember the order of Entity Infos in UI 
							m_strTFList.Add(stNewTFInfo.stTFNameIdInfo.bstrEntityName);

							break;
						}                                
					}
				}
			}
			return stNewTFInfo;
		}

		/// <summary>
		/// Resets all per-privilege state so the form can show another privilege without leftovers.
		/// The hashtables and lists are emptied rather than reassigned, so the existing instances
		/// stay in use. It is called before decoding a new privilege and when the form closes.
		/// </summary>
		protected void CleanUp()
		{
			if(objDecodeRecList != null)
			{
				objDecodeRecList.Clear();
			}
			if(objPrvlgStructArrFromDb != null)
			{                
				objPrvlgStructArrFromDb = null;
			}
			if(objStEntityCol != null)
			{
				objStEntityCol = null;
			}
			if(objStViewCol != null)
			{
				objStViewCol = null;
			}
			if(objStTFCol != null)
			{
				objStTFCol = null;
			}

			if(m_HashEntInfoArr != null && m_HashEntInfoArr.Count > 0)
			{
				m_HashEntInfoArr.Clear();
			}
			if(m_HashViewInfoArr != null && m_HashViewInfoArr.Count > 0)
			{
				m_HashViewInfoArr.Clear();
			}
			if(m_HashTFInfoArr != null && m_HashTFInfoArr.Count > 0)
			{
				m_HashTFInfoArr.Clear();
			}


			if(m_hashEntityList != null && m_hashEntityList.Count > 0)
			{
				m_hashEntityList.Clear();                                
			}
			if(m_hashViewList != null && m_hashViewList.Count > 0)
			{
				m_hashViewList.Clear();
			}
			if(m_hashTFList != null && m_hashTFList.Count > 0)
			{
				m_hashTFList.Clear();                                
			}

			if(m_strEntityList != null && m_strEntityList.Count > 0)
			{
				m_strEntityList.Clear();
			}
			if(m_strViewList != null && m_strViewList.Count > 0)
			{
				m_strViewList.Clear();
			}
			if(m_strTFList != null && m_strTFList.Count > 0)
			{
				m_strTFList.Clear();
			}

			// Restores the one-byte tag width that DecodePrvlgDetails relies on when it steps over
			// each record type byte.
			iRecordTypeSize = 1;
		}

		#endregion Private methods

		#region Event handlers

		/// <summary>
		/// Clears the decoded state first, then asks the MDI parent to close this view; the parent
		/// receives an empty string.
		/// </summary>
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			CleanUp();
			m_parentForm = (UMMainForm)MdiParent;            
			m_parentForm.m_CloseViewPvlgs_Click(String.Empty);
			}
		public void m_treeViewEntity_AfterSelect(object sender,TreeViewEventArgs e)
		{
			// Header nodes reset the action boxes to their defaults. A leaf whose own text equals
			// one of these header names is also treated as a header.
			if(e.Node.Text.Equals("Entities") ||
				e.Node.Text.Equals("Views") ||
				e.Node.Text.Equals("Tool Functionalities") ||
				e.Node.Text.Equals("Properties") ||
				e.Node.Text.Equals("Events")
				)
			{
				ResetDefaultActionSettings(e.Node.Text);
			}
			else
			{
				TreeNode objCurrentNode = null;
				string strParentNodeText = "";
				string strNodeText = null;

				// Root nodes have no parent, so objCurrentNode stays null and selecting them
				// changes nothing beyond the header reset above.
				if(e.Node != null && e.Node.Parent != null)
				{
					strParentNodeText = e.Node.Parent.Text;
					objCurrentNode    = e.Node;
					strNodeText       = e.Node.Text;
				}

				if(objCurrentNode != null)
				{
					// The group is enabled here but every case below disables it again, so the
					// boxes remain display-only.
					m_grpBoxAction.Enabled = true;
					switch(strParentNodeText)
					{
						case "Entities":
							if(m_HashEntInfoArr != null)
							{
								// When the name is missing from the table, the check states from
								// the previous selection are left as they were, and only
								// visibility changes.
								if(m_HashEntInfoArr[strNodeText] != null)
								{
									CEntityInfo stCurEntInfo = (CEntityInfo)m_HashEntInfoArr[strNodeText];
									
									m_chkBoxRead.Checked     = stCurEntInfo.bRead;
									m_chkBoxWrite.Checked    = stCurEntInfo.bWrite;
									m_chkBoxRaise.Checked    = stCurEntInfo.bRaise;
									m_chkBoxSubscribe.Checked= stCurEntInfo.bSubscribe;
								}
								m_chkBoxRead.Visible      = true;
								m_chkBoxWrite.Visible     = true;
								m_chkBoxRaise.Visible     = true;
								m_chkBoxSubscribe.Visible = true;
							
								m_chkBoxVisible.Hide();
								m_chkBoxInvoke.Hide();

								m_grpBoxAction.Enabled = false;

							}
							break;
						// The property's entity is found through the grandparent node (entity,
						// then "Properties", then property). The property itself is matched by
						// name within that entity.
						case "Properties":
							string strEntName = null;
							CEntityInfo stEntInfo = new CEntityInfo();
							if(objCurrentNode.Parent.Parent != null)
							{
								strEntName = objCurrentNode.Parent.Parent.Text;
							}
							if(strEntName != null && m_HashEntInfoArr != null && 
								m_HashEntInfoArr[strEntName] != null)
							{
								stEntInfo = (CEntityInfo)m_HashEntInfoArr[strEntName];
							}
							// A property that cannot be found keeps NoPerm, which clears both Read
							// and Write.
							PropertyAccessPerm objEnumPropPerm = PropertyAccessPerm.NoPerm;
                            for (int i = 0; i < stEntInfo.iPropsCount; i++)
                            {
                                if (stEntInfo.stArrProperties[i].strPropertyName.Equals(strNodeText))
                                {
                                    objEnumPropPerm = stEntInfo.stArrProperties[i].objEnumPropPerm;
                                    break;
                                }
                            }
							// Maps the stored permission onto the two boxes. For example, Write
							// gives Read unchecked and Write checked.
							switch(objEnumPropPerm)
							{
								case PropertyAccessPerm.NoPerm:
									m_chkBoxRead.Checked  = false;
									m_chkBoxWrite.Checked = false;

									break;
								case PropertyAccessPerm.Read:					
									m_chkBoxRead.Checked  = true;
									m_chkBoxWrite.Checked = false;

									break;
								case PropertyAccessPerm.Write:							
									m_chkBoxRead.Checked  = false;
									m_chkBoxWrite.Checked = true;

									break;
									
								case PropertyAccessPerm.ReadWrite:						
									m_chkBoxRead.Checked  = true;
									m_chkBoxWrite.Checked = true;

									break;                                
							}

							m_chkBoxRead.Visible      = true;
							m_chkBoxWrite.Visible     = true;
							m_chkBoxRaise.Hide();
							m_chkBoxSubscribe.Hide();
							m_chkBoxVisible.Hide();
							m_chkBoxInvoke.Hide();

							m_grpBoxAction.Enabled = false;

							break;
						case "Events":
							// Events use the same grandparent lookup as properties. An unmatched
							// event stays NoAction, which clears both Raise and Subscribe.
							string strEntNameE = null;
							CEntityInfo stEntInfoE = new CEntityInfo();
							if(objCurrentNode.Parent.Parent != null)
							{
								strEntNameE = objCurrentNode.Parent.Parent.Text;
							}
							if(strEntNameE != null && m_HashEntInfoArr != null && 
								m_HashEntInfoArr[strEntNameE] != null)
							{
								stEntInfoE = (CEntityInfo)m_HashEntInfoArr[strEntNameE];
							}
							EventAccessPerm objEnumEventPerm = EventAccessPerm.NoAction;
                            for (int i = 0; i < stEntInfoE.iEventsCount; i++)
                            {
                                if (stEntInfoE.stArrEvents[i].strEventName.Equals(strNodeText))
                                {
                                    objEnumEventPerm = stEntInfoE.stArrEvents[i].objEnumEventPerm;
                                    break;
                                }
                            }
							// Maps the stored permission onto the two boxes. For example,
							// Subscribe gives Raise unchecked and Subscribe checked.
							switch(objEnumEventPerm)
							{
								case EventAccessPerm.NoAction:
									m_chkBoxRaise.Checked     = false;
									m_chkBoxSubscribe.Checked = false;


									break;
								case EventAccessPerm.Raise:					
									m_chkBoxRaise.Checked     = true;
									m_chkBoxSubscribe.Checked = false;

									break;
								case EventAccessPerm.RaiseSubscribe:							
									m_chkBoxRaise.Checked     = true;
									m_chkBoxSubscribe.Checked = true;

									break;
									
								case EventAccessPerm.Subscribe:						
									m_chkBoxRaise.Checked     = false;
									m_chkBoxSubscribe.Checked = true;

									break;                                
							}

							m_chkBoxRaise.Visible     = true;
							m_chkBoxSubscribe.Visible = true;
							m_chkBoxRead.Hide();
							m_chkBoxWrite.Hide();
							m_chkBoxVisible.Hide();
							m_chkBoxInvoke.Hide();

							m_grpBoxAction.Enabled = false;

							break;
						case "Views":
							if(m_HashViewInfoArr != null)
							{
								if(m_HashViewInfoArr[strNodeText] != null)
								{
									CViewInfo stCurViewInfo = (CViewInfo)m_HashViewInfoArr[strNodeText];

									// bVisible holds the raw byte from the privilege data, so any
									// non-zero value is shown as checked.
									m_chkBoxVisible.Checked    = Convert.ToBoolean(stCurViewInfo.bVisible);
								}
								m_chkBoxVisible.Visible = true;
								m_chkBoxVisible.Focus();

								m_chkBoxRead.Hide();
								m_chkBoxWrite.Hide();
								m_chkBoxRaise.Hide();
								m_chkBoxSubscribe.Hide();
								m_chkBoxInvoke.Hide();

								m_grpBoxAction.Enabled = false;
							}
							break;
						case "Tool Functionalities":
							if(m_HashTFInfoArr != null)
							{
								if(m_HashTFInfoArr[strNodeText] != null)
								{
									BRISARIAInfo stCurTFInfo = (BRISARIAInfo)m_HashTFInfoArr[strNodeText];
									
									// bInvoke holds the raw decoded byte; non-zero shows as
									// checked.
									m_chkBoxInvoke.Checked    = Convert.ToBoolean(stCurTFInfo.bInvoke);
								}
								m_chkBoxInvoke.Visible = true;
								m_chkBoxInvoke.Focus();
							
								m_chkBoxRead.Hide();
								m_chkBoxWrite.Hide();
								m_chkBoxRaise.Hide();
								m_chkBoxSubscribe.Hide();
								m_chkBoxVisible.Hide();

								m_grpBoxAction.Enabled = false;

							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the check states used at each header's level. For the "Properties" and "Events"
		/// headers, the relevant boxes are enabled but also made invisible, so no check box is
		/// shown for those headers.
		/// </summary>
		private void ResetDefaultActionSettings(string strNodeTxt)
		{
			switch(strNodeTxt)
			{
				case "Entities":

					//Default setting for Action at Entity level
					m_chkBoxRead.Enabled      = true;
					m_chkBoxWrite.Enabled     = true;
					m_chkBoxRaise.Enabled     = true;
					m_chkBoxSubscribe.Enabled = true;

					m_chkBoxRead.Checked      = false;
					m_chkBoxWrite.Checked     = false;
					m_chkBoxRaise.Checked     = false;
					m_chkBoxSubscribe.Checked = false;
			
					m_chkBoxRead.Visible      = true;
					m_chkBoxWrite.Visible     = true;
					m_chkBoxRaise.Visible     = true;
					m_chkBoxSubscribe.Visible = true;

					m_chkBoxVisible.Hide();
					m_chkBoxInvoke.Hide();

					m_grpBoxAction.Enabled = false;

					break;
				case "Properties":

					//Default setting for Action at Property level
					m_chkBoxRead.Enabled  = true;
					m_chkBoxWrite.Enabled = true;

					m_chkBoxRead.Checked  = false;
					m_chkBoxWrite.Checked = false;

					m_chkBoxRead.Visible  = false;
					m_chkBoxWrite.Visible = false;
					
					m_chkBoxRaise.Hide();
					m_chkBoxVisible.Hide();
					m_chkBoxInvoke.Hide();
					m_chkBoxSubscribe.Hide();

					m_grpBoxAction.Enabled = false;

					break;
				case "Events":

					//Default setting for Action at Event level
					m_chkBoxRaise.Enabled     = true;
					m_chkBoxSubscribe.Enabled = true;

					m_chkBoxRaise.Checked     = false;
					m_chkBoxSubscribe.Checked = false;

					m_chkBoxRaise.Visible     = false;
					m_chkBoxSubscribe.Visible = false;

					
					m_chkBoxRead.Hide();
					m_chkBoxWrite.Hide();
					m_chkBoxVisible.Hide();
					m_chkBoxInvoke.Hide();

					m_grpBoxAction.Enabled = false;

					break;
				case "Views":

					//Default setting for Action at View level
					m_chkBoxVisible.Enabled = true;
					m_chkBoxVisible.Checked = false;
					m_chkBoxVisible.Visible = true;
					
					m_chkBoxRead.Hide();
					m_chkBoxWrite.Hide();
					m_chkBoxRaise.Hide();
					m_chkBoxSubscribe.Hide();
					m_chkBoxInvoke.Hide();

					m_grpBoxAction.Enabled = false;

					break;
				case "Tool Functionalities":

					//Default setting for Action at Tool Functionality level
					m_chkBoxInvoke.Enabled = true;
					m_chkBoxInvoke.Checked = false;
					m_chkBoxInvoke.Visible = true;
					m_chkBoxVisible.Hide();
					m_chkBoxRead.Hide();
					m_chkBoxWrite.Hide();
					m_chkBoxRaise.Hide();
					m_chkBoxSubscribe.Hide();

					m_grpBoxAction.Enabled = false;

					break;
			}

		}
		#endregion Event handlers

		#region Data from console

		/// <summary>
		/// This is a temporary function to fetch privilege data from Privilege DB
		/// </summary>
		private void GetPrivilegeDataFromDb()
		{
			// Reads every row of the PRIVILEGE table through OLE DB and shows each field value in
			// a message box. The ToolUIDetails column is kept in objPrvlgStructArrFromDb, and with
			// several rows the last row's bytes remain. Any failure is reported in a message box
			// and not rethrown.
			try
			{
				OleDbConnection pConnection =
					new OleDbConnection();
				string strConnString = 
					@"Provider=Microsoft.Jet.OLEDB.4.0;";
				strConnString += @"Data Source=";
				strConnString += @"D:\Team\Development\RPC\User Management\WORKING_FOLDER\UI_UM_22_March_06\UI_UM\UM\DB\UserMgmt.mdb";
				strConnString += @";Persist Security Info=False";

				pConnection.ConnectionString = strConnString;

				pConnection.Open();

				OleDbCommand pCommand = new
					OleDbCommand("SELECT * FROM PRIVILEGE",pConnection);

				OleDbDataReader pDataReader = pCommand.ExecuteReader();

				while(pDataReader.Read())
				{
					for(int i=0;i<pDataReader.FieldCount;i++)
					{
						if(pDataReader.GetName(i).Equals("ToolUIDetails"))
						{
							objPrvlgStructArrFromDb = (System.Byte[])pDataReader.GetValue(i);
						}

						MessageBox.Show(pDataReader.GetValue(i).ToString());
					}
				}
				pDataReader.Close();

				if(objPrvlgStructArrFromDb != null)
				{
					MessageBox.Show(objPrvlgStructArrFromDb.Length.ToString());
				}
			}
			catch(Exception objExc)
			{
				MessageBox.Show(objExc.ToString());
			}
		}

		/// <summary>
		/// This method decodes the privilege data from the byte array read from Privilege DB 
		/// </summary>
		private void DecodePrvlgDetails()
		{
			// The list is recreated on each call, so records from an earlier privilege never mix
			// with the new ones. A null or empty byte array leaves it empty, and the tree then
			// shows only the three headers.
			objDecodeRecList = new ArrayList();

			//Initialise the temp variables
			if(objPrvlgStructArrFromDb != null)
			{
				int iArrLength = objPrvlgStructArrFromDb.Length;

				if(iArrLength > 0)
				{
					PrivilegeRecordType enRecordType;
					int iCount = 0;
					// Each record starts with a one-byte type tag. The fields that follow are read
					// in a fixed order, and iCount advances by the width of each field. The loop
					// ends only when iCount reaches the array length, so the records must fill the
					// array exactly.
					while(iCount < iArrLength)
					{
						byte bytRecordType = objPrvlgStructArrFromDb[iCount];

						// The tag byte is cast straight to PrivilegeRecordType; values outside
						// Entity, View and TF reach the default case below.
						enRecordType = (PrivilegeRecordType)(bytRecordType);

						CEntityInfo stEntityInfo;
						CViewInfo   stViewInfo;
						BRISARIAInfo     stTFInfo;

						switch(enRecordType)
						{
							case PrivilegeRecordType.Entity://Entity

								stEntityInfo = new CEntityInfo();
								
								// Skips the tag byte, which was read above, before the type code
								// is read.
								iCount += iRecordTypeSize;
								stEntityInfo.iEntityTypeCode=
									System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,iCount);

								// Offsets advance by BitConverter.GetBytes of each stored field,
								// so each step equals the size of the field's own type. Each bool
								// flag takes one byte. BitConverter reads in the machine's byte
								// order.
								iCount += (System.BitConverter.GetBytes(stEntityInfo.iEntityTypeCode).Length);
								stEntityInfo.bRead=
									System.BitConverter.ToBoolean(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.bRead).Length);
								stEntityInfo.bWrite =
									System.BitConverter.ToBoolean(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.bWrite).Length);
								stEntityInfo.bRaise =
									System.BitConverter.ToBoolean(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.bRaise).Length);
								stEntityInfo.bSubscribe =
									System.BitConverter.ToBoolean(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.bSubscribe).Length);
								stEntityInfo.iPropsCount =
									System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.iPropsCount).Length);
								stEntityInfo.iEventsCount =
									System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stEntityInfo.iEventsCount).Length);
								// Property entries and event entries each hold a type code
								// followed by a one-byte permission enum. If codes and counts are
								// 16-bit, an entity with one property and no events takes
								// 1+2+4+2+2+(2+1) = 14 bytes.
								if(stEntityInfo.iPropsCount >= 0)
								{
									stEntityInfo.stArrProperties = new stPropertyInfo[stEntityInfo.iPropsCount];
									if(stEntityInfo.stArrProperties != null)
									{
										for(int i=0;i<stEntityInfo.iPropsCount;i++)
										{
											stEntityInfo.stArrProperties[i].iPropTypeCode =
												System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,
												iCount);
											iCount += (System.BitConverter.GetBytes
												(stEntityInfo.stArrProperties[i].iPropTypeCode).Length);

											stEntityInfo.stArrProperties[i].objEnumPropPerm =
												(PropertyAccessPerm)objPrvlgStructArrFromDb[iCount];
											iCount++;
										}
									}
								}
								if(stEntityInfo.iEventsCount >= 0)
								{
									stEntityInfo.stArrEvents = new stEventInfo[stEntityInfo.iEventsCount];
									if(stEntityInfo.stArrEvents != null)
									{
										for(int i=0;i<stEntityInfo.iEventsCount;i++)
										{
											stEntityInfo.stArrEvents[i].iEventTypeCode =
												System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,
												iCount);
											iCount += (System.BitConverter.GetBytes
												(stEntityInfo.stArrEvents[i].iEventTypeCode).Length);

											stEntityInfo.stArrEvents[i].objEnumEventPerm =
												(EventAccessPerm)objPrvlgStructArrFromDb[iCount];
											iCount++;
										}
									}

								}
								objDecodeRecList.Add(stEntityInfo);

								break;
							case PrivilegeRecordType.View://View

								stViewInfo   = new CViewInfo();

								// A view record is a tag, a type code and one visibility byte;
								// with a 16-bit code that is 1+2+1 = 4 bytes.
								iCount += iRecordTypeSize;
								stViewInfo.iViewTypeCode =
									System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stViewInfo.iViewTypeCode).Length);
								stViewInfo.bVisible =
									objPrvlgStructArrFromDb[iCount];

								iCount++;

								objDecodeRecList.Add(stViewInfo);
								break;
							case PrivilegeRecordType.TF://Tool Function

								stTFInfo     = new BRISARIAInfo();

								// A tool-functionality record has the same shape as a view: a tag,
								// a type code and one invoke byte.
								iCount += iRecordTypeSize;
								stTFInfo.iTFTypeCode =
									System.BitConverter.ToUInt16(objPrvlgStructArrFromDb,iCount);

								iCount += (System.BitConverter.GetBytes(stTFInfo.iTFTypeCode).Length);
								stTFInfo.bInvoke =
									objPrvlgStructArrFromDb[iCount];

								iCount++;

								objDecodeRecList.Add(stTFInfo);
								
								break;
							default:
								// An unrecognised tag stops decoding, because the record length is
								// unknown and nothing after it can be located. A truncated record
								// also throws, from BitConverter or the array index. In both cases
								// ViewDetailsClicked's catch returns -1.
								throw new FormatException("Unknown privilege record type " + bytRecordType.ToString());
						}//End switch
					}//End while
				}
			}
		}

		/// <summary>
		/// This function is used to 
		/// <para>1. Fill the various UI controls with the data fetched from the privilege</para>
		/// <para>2. Populate the treeview to display the @PrivilegeDesc structure of the privilege
		/// in a friendlier format</para>
		/// </summary>
		/// <param name="strPrvlgName">Privilege Name</param>
		/// <param name="strPrvlgDescription">Privilege Description</param>
		private void PopulatePrivilegeDetailsInUI(string strPrvlgName,string strPrvlgDescription)
		{
			// A null name or description leaves the designer placeholder text in place, and that
			// box stays enabled.
			if(strPrvlgName != null)
			{
				m_txtBoxPrvlgName.Text    = strPrvlgName;
				m_txtBoxPrvlgName.Enabled = false;
			}
			if(strPrvlgDescription != null)
			{
				m_txtBoxPrvlgDesc.Text    = strPrvlgDescription;
				m_txtBoxPrvlgDesc.Enabled = false;
			}
			PopulateTreeViewWithPrvlgUIDetails();
		}

		/// <summary>
		/// Display the @PrivilegeDesc structure in a friendlier format in the tree
		/// </summary>
		private void PopulateTreeViewWithPrvlgUIDetails()
		{
			// The tree is cleared and rebuilt on every call. Node texts come from the merged admin
			// records, and the AfterSelect handler uses those same texts as keys into the
			// selection hashtables.
			if(objDecodeRecList != null)
			{                
				m_treeViewEntity.Nodes.Clear();
				TreeNode tNodeEnityHead    = new TreeNode("Entities");
				TreeNode tNodeViewHead     = new TreeNode("Views");
				TreeNode tNodeTFHead       = new TreeNode("Tool Functionalities");

				PrivilegeRecordType enRecType;
				foreach(object obj in objDecodeRecList)
				{
					enRecType = GetRecType(obj);
					switch(enRecType)
					{
						case PrivilegeRecordType.Entity://Entity

							// Merging also fills m_HashEntInfoArr. Without this call, selecting an
							// entity, property or event node would find nothing.
							CEntityInfo stEntityInfo = (CEntityInfo)obj;

							//To fetch the data from the Admin's data structure
							//because the display in the console will be beleivable

							stEntityInfo = GetEntitityFromAdminList(stEntityInfo);

							TreeNode tEntName          = new TreeNode
								(stEntityInfo.stEntityNameIdInfo.bstrEntityName);                
						
							// The "Properties" and "Events" sub-headers are added only when the
							// merged entity has at least one entry. Their child names come from
							// the admin record, not from the decoded bytes.
							if(stEntityInfo.iPropsCount > 0)
							{
								TreeNode tNodePropHead = new TreeNode
									("Properties");
								for(int j=0;j<stEntityInfo.iPropsCount;j++)
								{
									TreeNode tNodeChild = new TreeNode
										(stEntityInfo.stArrProperties[j].strPropertyName);
									tNodePropHead.Nodes.Add(tNodeChild);
								}
								tEntName.Nodes.Add(tNodePropHead);
 
							}
							if(stEntityInfo.iEventsCount > 0)
							{
								TreeNode tNodeEventHead = new TreeNode
									("Events");
								for(int j=0;j<stEntityInfo.iEventsCount;j++)
								{
									TreeNode tNodeEChild = new TreeNode
										(stEntityInfo.stArrEvents[j].strEventName);
									tNodeEventHead.Nodes.Add(tNodeEChild);
								}								
								tEntName.Nodes.Add(tNodeEventHead);
							}
							
							tNodeEnityHead.Nodes.Add(tEntName);
							
							break;
						case PrivilegeRecordType.View://View

							CViewInfo    stViewInfo  = (CViewInfo)obj;

							//To fetch the data from the Admin's data structure
							//because the display in the console will be beleivable
							stViewInfo = GetViewFromAdminList(stViewInfo);

							TreeNode tViewName         = new TreeNode
								(stViewInfo.stViewNameIdInfo.bstrEntityName);

							tNodeViewHead.Nodes.Add(tViewName);

							break;
						case PrivilegeRecordType.TF://Tool Function

							BRISARIAInfo      stTFInfo    = (BRISARIAInfo)obj;

							//To fetch the data from the Admin's data structure
							//because the display in the console will be beleivable
							stTFInfo = GetTFFromAdminList(stTFInfo);

							TreeNode tTFName           = new TreeNode
								(stTFInfo.stTFNameIdInfo.bstrEntityName);

							tNodeTFHead.Nodes.Add(tTFName);

							break;
					}
				}
				// All three headers are added in a fixed order (entities, views, tool
				// functionalities), even when a header has no children.
				if(tNodeEnityHead != null)
				{
					m_treeViewEntity.Nodes.Add(tNodeEnityHead);
				}
				if(tNodeViewHead != null)
				{
					m_treeViewEntity.Nodes.Add(tNodeViewHead);
				}
				if(tNodeTFHead != null)
				{
					m_treeViewEntity.Nodes.Add(tNodeTFHead);
				}
			}
			// Expands every node so the whole privilege is visible without clicking; this also
			// runs when there is no decoded list.
			m_treeViewEntity.ExpandAll();
		}
		#endregion Data from console

		#region Utility functions

		/// <summary>
		/// Utility function to find the record type of (Entity,View,TF)
		/// </summary>
		private PrivilegeRecordType GetRecType(object obj)
		{
			// Null objects and objects of any other type fall through to Entity.
			PrivilegeRecordType enRecType = PrivilegeRecordType.Entity;

			// Compares the simple runtime type name, so a type from another namespace with the
			// same name would also match.
			if(obj != null)
			{
				// DO NOT REPLACE THIS CLASS NAME WITH TYPEOF(CEntityInfo).Name
				if(obj.GetType().Name.Equals("CEntityInfo"))
				{
					enRecType = PrivilegeRecordType.Entity;
				}
					// DO NOT REPLACE THIS CLASS NAME WITH TYPEOF(CViewInfo).Name
				else if(obj.GetType().Name.Equals("CViewInfo"))
				{
					enRecType = PrivilegeRecordType.View;
				}
					// DO NOT REPLACE THIS CLASS NAME WITH TYPEOF(BRISARIAInfo).Name
				else if(obj.GetType().Name.Equals("BRISARIAInfo"))
				{
					enRecType = PrivilegeRecordType.TF;
				}
			}

			return enRecType;
		}

		#endregion Utility functions
	}
}
