/*
 * Collects a new privilege's name, description and per-item permissions in an MDI child window,
 * then encodes them and sends them to the server. AddNewClicked copies UMMainForm's record list.
 * FillHashListsWithData turns that list into three name-keyed tables stamped with default flags,
 * and the tree is built from the same list. Selecting a node loads its flags into the action check
 * boxes, and clicking a box writes them back through AssociateEnityValue, AssociateViewValue or
 * AssociateTFsValue. Saving validates the text, copies the tables into arrays in first-seen order,
 * then calls EncodePrvlgDetails and CreatePrivilege; only on success does CleanUp empty the state
 * and hand control back to UMMainForm.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using UserManagement;

namespace User_Management_Screens
{
    /// <summary>
    /// Form for creating a new privilege. Permission state lives in three Hashtables keyed by name,
    /// one each for entities, views and tool functions. The tree shows names only, and check-box
    /// clicks write into the table entry for the selected node.
    /// </summary>
    public class UMNewPrvlgForm : UMBaseForm
    {
        private System.Windows.Forms.TabControl m_tabViewPvlg;
        private System.Windows.Forms.TabPage m_tabPageEntity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The description box starts with the designer text "textBox2". AddNewClicked empties it,
        /// so the save check for an empty description applies until the user types something.
        /// Unlike the name, it never gets a prompt.
        /// </summary>
        private System.Windows.Forms.TextBox m_txtBoxPrvlgDesc;
        private System.Windows.Forms.TextBox m_txtBoxPrvlgName;
        /// <summary>
        /// Visible and Subscribe share the same spot in the panel, at (16, 80). Every method here
        /// that shows one of the two hides the other, so they never overlap on screen. Keep that
        /// pairing when adding a new selection case.
        /// </summary>
        private System.Windows.Forms.CheckBox m_chkBoxVisible;
        private System.Windows.Forms.CheckBox m_chkBoxSubscribe;
        private System.Windows.Forms.CheckBox m_chkBoxRaise;
        private System.Windows.Forms.CheckBox m_chkBoxWrite;
        private System.Windows.Forms.CheckBox m_chkBoxRead;
        /// <summary>
        /// Node text is the only link between the tree and the tables. The handlers find records by
        /// the selected node's text and by its parent's and grandparent's text, never through Tag
        /// or the node object. Renaming a node or duplicating a name therefore changes which record
        /// is edited.
        /// </summary>
        private System.Windows.Forms.TreeView m_treeViewEntity;
        /// <summary>
        /// Every assignment to Enabled in this class sets it to true. Which actions are offered is
        /// decided by hiding and showing the boxes inside the panel, not by disabling it.
        /// </summary>
        private System.Windows.Forms.Panel m_panelActions;
        private System.Windows.Forms.CheckBox m_chkBoxInvoke;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelStar;

        /// <summary>
        /// Built fresh in m_btnSave_Click from the text of both boxes and passed by ref to
        /// CreatePrivilege. It is not read anywhere else in this class.
        /// </summary>
        private stPrvlgNameIdInfo objStPrvlgNameIdInfo;
        /// <summary>
        /// Working copy of UMMainForm.objAdminPrvlgList, made by FillUMNewPrvlgData. Both
        /// FillHashListsWithData and the tree builder walk it in the same order, which is why tree
        /// order and save order agree. CleanUp clears it.
        /// </summary>
        private ArrayList objDecodeRecList = null;
        /// <summary>
        /// Keyed by entity name. Values are the records whose flags are edited and later encoded on
        /// save.
        /// </summary>
        Hashtable m_hashEntityList;
        /// <summary>
        /// Keyed by view name. Values carry the bVisible byte that AssociateViewValue edits and
        /// that save passes to the encoder.
        /// </summary>
        Hashtable m_hashViewList;
        /// <summary>
        /// Keyed by tool function name. Values carry the bInvoke byte that AssociateTFsValue edits
        /// and that save passes to the encoder.
        /// </summary>
        Hashtable m_hashTFList;

        /// <summary>
        /// Names in first-seen order, because Hashtable enumeration order is unspecified and save
        /// walks these lists.
        /// </summary>
        ArrayList m_strEntityList;
        /// <summary>
        /// Filled together with m_hashViewList by FillHashListsWithData and cleared together with
        /// it by CleanUp. Save walks this list, not the table's keys.
        /// </summary>
        ArrayList m_strViewList;
        ArrayList m_strTFList;

        /// <summary>
        /// The three arrays handed to EncodePrvlgDetails. They are sized and filled only in
        /// m_btnSave_Click and set back to null by CleanUp. A kind with no table entries leaves its
        /// array as it was.
        /// </summary>
        CEntityInfo[] objStEntityCol = null;
        CViewInfo[] objStViewCol = null;
        BRISARIAInfo[] objStTFCol = null;

        static bool bUncheck = false;
        static bool btemp = false;
        /// <summary>
        /// These defaults are static, so every instance shares them and CleanUp does not reset
        /// them. A choice made on the Views or Tool Functionalities root carries into later
        /// AddNewClicked calls.
        /// </summary>
        static bool bViewVisible = true;
        /// <summary>
        /// Default for the Invoke flag. FillHashListsWithData stamps it onto each kept tool
        /// function record, the Tool Functionalities root displays it, and a click on Invoke with
        /// that root selected replaces it.
        /// </summary>
        static bool bTFInvoke = true;
        /// <summary>
        /// Upper limit for both the name and the description, checked on trimmed text.
        /// </summary>
        private static readonly int MAX_PRIVILEGE_LENGTH = 50;
   
        /// <summary>
        /// Byte form of the three arrays as returned by EncodePrvlgDetails. It is sent to
        /// CreatePrivilege unchanged and dropped by CleanUp.
        /// </summary>
        byte[] objPrvlgStructArr = null;

        /// <summary>
        /// Assigned once in the constructor, which throws on null before the assignment. So the
        /// save path can call EncodePrvlgDetails and CreatePrivilege on it without another check
        /// mattering.
        /// </summary>
        private CServerHandler m_objServerHandler = null;
        /// <summary>
        /// Taken from MdiParent in AddNewClicked, and again before each hand-back in save and
        /// close. It supplies the caption overrides and receives m_SavePrvlgNew_Click.
        /// </summary>
        private UMMainForm m_parentForm;

        private int iRecordTypeSize = 1;

        /// <summary>
        /// This word is spliced into the tab caption, the name label, the name prompt and every
        /// message box. With the default, a title reads "New Privilege".
        /// </summary>
        private string m_strPrivilege = "Privilege";
        private string m_strPrivilegeManager = "Privilege Manager";

        public UMNewPrvlgForm(CServerHandler pHCMServer, string strPrivilege, string strPrivilegeManager)
        {
            // The caption words are stored before InitializeComponent runs, because it reads
            // m_strPrivilege and m_strPrivilegeManager for the tab, label and group captions. A
            // null or empty argument keeps the defaults "Privilege" and "Privilege Manager".
            if (strPrivilege != null && strPrivilege != "")
                m_strPrivilege = strPrivilege;
           
            if (strPrivilegeManager != null && strPrivilegeManager != "")
                m_strPrivilegeManager = strPrivilegeManager;
   
            // The null server handler is rejected before any control is built.
            if (pHCMServer == null)
                throw new System.ArgumentNullException();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // The six collections are created once here and afterwards only cleared, never
            // replaced. The same instances therefore last for the form's lifetime, and the later
            // null checks on them always pass.
            this.m_objServerHandler = pHCMServer;
            this.m_hashEntityList = new Hashtable();
            this.m_hashViewList = new Hashtable();
            this.m_hashTFList = new Hashtable();
            this.m_strEntityList = new ArrayList();
            this.m_strViewList = new ArrayList();
            this.m_strTFList = new ArrayList();

            // Root-level entity defaults start fully permitted. AddNewClicked and the Entities
            // root display them.
            this.objStEntity.bRaise = true;
            this.objStEntity.bRead = true;
            this.objStEntity.bSubscribe = true;
            this.objStEntity.bWrite = true;
        }



        /// <summary>
        /// Root-level entity defaults. The Entities root and AddNewClicked display them. They are
        /// rewritten when a box is clicked with the Entities root selected, and bWrite alone is
        /// also set by Write clicks on an entity or a property.
        /// </summary>
        private CEntities objStEntity;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls live in the control tree and are disposed through base.Dispose. Only
            // the designer's components container is handled here.
            if (disposing)
            {
                if(components != null)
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
            this.m_tabViewPvlg = new System.Windows.Forms.TabControl();
            this.m_tabPageEntity = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.labelStar = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_panelActions = new System.Windows.Forms.Panel();
            this.m_chkBoxInvoke = new System.Windows.Forms.CheckBox();
            this.m_chkBoxRead = new System.Windows.Forms.CheckBox();
            this.m_chkBoxWrite = new System.Windows.Forms.CheckBox();
            this.m_chkBoxRaise = new System.Windows.Forms.CheckBox();
            this.m_chkBoxSubscribe = new System.Windows.Forms.CheckBox();
            this.m_chkBoxVisible = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtBoxPrvlgDesc = new System.Windows.Forms.TextBox();
            this.m_txtBoxPrvlgName = new System.Windows.Forms.TextBox();
            this.m_treeViewEntity = new System.Windows.Forms.TreeView();
            this.m_gpDispRole.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_tabViewPvlg.SuspendLayout();
            this.m_tabPageEntity.SuspendLayout();
            this.m_panelActions.SuspendLayout();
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
            this.m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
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
            this.m_tabViewPvlg.TabIndex = 5;
            // 
            // m_tabPageEntity
            // 
            this.m_tabPageEntity.Controls.Add(this.label5);
            this.m_tabPageEntity.Controls.Add(this.labelStar);
            this.m_tabPageEntity.Controls.Add(this.label3);
            this.m_tabPageEntity.Controls.Add(this.label4);
            this.m_tabPageEntity.Controls.Add(this.m_panelActions);
            this.m_tabPageEntity.Controls.Add(this.label2);
            this.m_tabPageEntity.Controls.Add(this.label1);
            this.m_tabPageEntity.Controls.Add(this.m_txtBoxPrvlgDesc);
            this.m_tabPageEntity.Controls.Add(this.m_txtBoxPrvlgName);
            this.m_tabPageEntity.Controls.Add(this.m_treeViewEntity);
            this.m_tabPageEntity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_tabPageEntity.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageEntity.Name = "m_tabPageEntity";
            this.m_tabPageEntity.Size = new System.Drawing.Size(520, 279);
            this.m_tabPageEntity.TabIndex = 2;
            this.m_tabPageEntity.Text = this.m_strPrivilege + " Information";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(16, 256);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 26;
            this.label5.Text = " Mandatory  field";
            // 
            // labelStar
            // 
            this.labelStar.Location = new System.Drawing.Point(8, 256);
            this.labelStar.Name = "labelStar";
            this.labelStar.Size = new System.Drawing.Size(8, 8);
            this.labelStar.TabIndex = 25;
            this.labelStar.Text = "* ";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(184, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 8);
            this.label3.TabIndex = 16;
            this.label3.Text = "*";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(184, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(8, 8);
            this.label4.TabIndex = 15;
            this.label4.Text = "*";
            // 
            // m_panelActions
            // 
            this.m_panelActions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelActions.Controls.Add(this.m_chkBoxInvoke);
            this.m_panelActions.Controls.Add(this.m_chkBoxRead);
            this.m_panelActions.Controls.Add(this.m_chkBoxWrite);
            this.m_panelActions.Controls.Add(this.m_chkBoxRaise);
            this.m_panelActions.Controls.Add(this.m_chkBoxSubscribe);
            this.m_panelActions.Controls.Add(this.m_chkBoxVisible);
            this.m_panelActions.Location = new System.Drawing.Point(408, 16);
            this.m_panelActions.Name = "m_panelActions";
            this.m_panelActions.Size = new System.Drawing.Size(104, 160);
            this.m_panelActions.TabIndex = 6;
            // 
            // m_chkBoxInvoke
            // 
            this.m_chkBoxInvoke.Location = new System.Drawing.Point(16, 104);
            this.m_chkBoxInvoke.Name = "m_chkBoxInvoke";
            this.m_chkBoxInvoke.Size = new System.Drawing.Size(80, 24);
            this.m_chkBoxInvoke.TabIndex = 5;
            this.m_chkBoxInvoke.Text = "Invoke";
            this.m_chkBoxInvoke.Click += new System.EventHandler(this.m_chkBoxInvoke_Click);
            // 
            // m_chkBoxRead
            // 
            this.m_chkBoxRead.Location = new System.Drawing.Point(16, 8);
            this.m_chkBoxRead.Name = "m_chkBoxRead";
            this.m_chkBoxRead.Size = new System.Drawing.Size(64, 24);
            this.m_chkBoxRead.TabIndex = 0;
            this.m_chkBoxRead.Text = "Read";
            this.m_chkBoxRead.Click += new System.EventHandler(this.m_chkBoxRead_Click);
            // 
            // m_chkBoxWrite
            // 
            this.m_chkBoxWrite.Location = new System.Drawing.Point(16, 32);
            this.m_chkBoxWrite.Name = "m_chkBoxWrite";
            this.m_chkBoxWrite.Size = new System.Drawing.Size(64, 24);
            this.m_chkBoxWrite.TabIndex = 1;
            this.m_chkBoxWrite.Text = "Write";
            this.m_chkBoxWrite.Click += new System.EventHandler(this.m_chkBoxWrite_Click);
            // 
            // m_chkBoxRaise
            // 
            this.m_chkBoxRaise.Location = new System.Drawing.Point(16, 56);
            this.m_chkBoxRaise.Name = "m_chkBoxRaise";
            this.m_chkBoxRaise.Size = new System.Drawing.Size(72, 24);
            this.m_chkBoxRaise.TabIndex = 2;
            this.m_chkBoxRaise.Text = "Raise";
            this.m_chkBoxRaise.Click += new System.EventHandler(this.m_chkBoxRaise_Click);
            // 
            // m_chkBoxSubscribe
            // 
            this.m_chkBoxSubscribe.Location = new System.Drawing.Point(16, 80);
            this.m_chkBoxSubscribe.Name = "m_chkBoxSubscribe";
            this.m_chkBoxSubscribe.Size = new System.Drawing.Size(80, 24);
            this.m_chkBoxSubscribe.TabIndex = 3;
            this.m_chkBoxSubscribe.Text = "Subscribe";
            this.m_chkBoxSubscribe.Click += new System.EventHandler(this.m_chkBoxSubscribe_Click);
            // 
            // m_chkBoxVisible
            // 
            this.m_chkBoxVisible.Location = new System.Drawing.Point(16, 80);
            this.m_chkBoxVisible.Name = "m_chkBoxVisible";
            this.m_chkBoxVisible.Size = new System.Drawing.Size(80, 24);
            this.m_chkBoxVisible.TabIndex = 4;
            this.m_chkBoxVisible.Text = "Visible";
            this.m_chkBoxVisible.Click += new System.EventHandler(this.m_chkBoxVisible_Click);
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
            this.label1.Text = this.m_strPrivilege + " Name:";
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
            // m_treeViewEntity
            // 
            this.m_treeViewEntity.HideSelection = false;
            this.m_treeViewEntity.ImageIndex = -1;
            this.m_treeViewEntity.Location = new System.Drawing.Point(200, 16);
            this.m_treeViewEntity.Name = "m_treeViewEntity";
            this.m_treeViewEntity.SelectedImageIndex = -1;
            this.m_treeViewEntity.Size = new System.Drawing.Size(200, 248);
            this.m_treeViewEntity.TabIndex = 0;
            this.m_treeViewEntity.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewEntity_AfterSelect);
            // 
            // UMNewPrvlgForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Name = "UMNewPrvlgForm";
            this.Load += new System.EventHandler(this.UMNewPrvlgForm_Load);
            this.m_gpDispRole.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.m_tabViewPvlg.ResumeLayout(false);
            this.m_tabPageEntity.ResumeLayout(false);
            this.m_panelActions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The base form's panel1 is hidden for this screen.
        /// </summary>
        private void UMNewPrvlgForm_Load(object sender, EventArgs e)
        {
            this.panel1.Hide();
          
        }

        /// <summary>
        /// Resets the form for a new privilege and reloads the tree from the main form's admin
        /// list. Always returns 0.
        /// </summary>
        public int AddNewClicked(string ErrorString)
        {
            // The tree is cleared before the boxes are reset, and the tree builder clears it
            // again. After a call, only nodes for the freshly copied records remain, and no node
            // from the previous privilege stays selected.
            this.m_treeViewEntity.Nodes.Clear();
            this.m_txtBoxPrvlgName.Text = "";
            this.m_txtBoxPrvlgDesc.Text = "";
            // The entity boxes show the current root defaults in objStEntity. These can differ
            // from the fully permitted flags that FillHashListsWithData stamps onto every entity,
            // so the panel may not match a given entity until that entity is selected.
            this.m_chkBoxRead.Checked = this.objStEntity.bRead;
            this.m_chkBoxWrite.Checked = this.objStEntity.bWrite;
            this.m_chkBoxRaise.Checked = this.objStEntity.bRaise;
            this.m_chkBoxSubscribe.Checked = this.objStEntity.bSubscribe;
            // Visible and Invoke show the static defaults, which are the same values
            // FillHashListsWithData is about to write into the new view and tool function records.
            this.m_chkBoxVisible.Checked = bViewVisible;
            this.m_chkBoxInvoke.Checked = bTFInvoke;
            this.m_panelActions.Enabled = true;
         
            // Reloads tables and tree from the main form's current list. The tables must already
            // be empty: an entry left from an earlier run would make the Contains checks skip the
            // new record of the same name, and the old record would be saved instead.
            this.FillUMNewPrvlgData();

            this.m_txtBoxPrvlgName.Focus();

            // The form must be an MDI child of UMMainForm, otherwise this cast fails.
            m_parentForm = (UMMainForm)this.MdiParent;
            // Subscribe starts hidden, and becomes visible again when the Entities root or an
            // entity or event leaf is selected.
            this.m_chkBoxSubscribe.Visible = false;

            // A null or blank name from the main form keeps the designer caption.
            if (m_parentForm.m_strViewActionName != null && m_parentForm.m_strViewActionName.Trim().Length != 0)
                this.m_chkBoxVisible.Text = m_parentForm.m_strViewActionName;

            if (m_parentForm.m_strEntityEventName != null && m_parentForm.m_strEntityEventName.Trim().Length != 0)
                this.m_chkBoxRaise.Text = m_parentForm.m_strEntityEventName;
			
            if (m_parentForm.m_strTFActionName != null && m_parentForm.m_strTFActionName.Trim().Length != 0)
                this.m_chkBoxInvoke.Text = m_parentForm.m_strTFActionName;

            return 0;
        }

        /// <summary>
        /// Two steps in a fixed order. The tables are built first, then the tree and name prompt,
        /// so every node built afterwards has a record to look up by its text.
        /// </summary>
        private void FillUMNewPrvlgData()
        {
            // ArrayList.Clone gives a new list, so clearing it in CleanUp leaves the main form's
            // list untouched.
            this.objDecodeRecList = (ArrayList) UMMainForm.objAdminPrvlgList.Clone();
            // Building the tables before the tree matters for the handlers. A node whose name is
            // missing from its table finds no record and shows all boxes unchecked.
            this.FillHashListsWithData();
            this.PopulatePrivilegeDetailsInUI();
        }

        /// <summary>
        /// Builds the name-keyed tables from the decoded records and appends each name to its order
        /// list. A repeated name keeps the first record and later ones are skipped.
        /// </summary>
        private void FillHashListsWithData()
        {
            if (this.objDecodeRecList != null)
            {
                PrivilegeRecordType stPrvlgRecType;
                
                foreach (object obj in  this.objDecodeRecList)
                {

                    // The record is classified by its runtime type name. An object of any other
                    // type, or null, lands in the Entity case, where the cast to CEntityInfo
                    // throws. Nothing in this method catches that, so it reaches the caller of
                    // AddNewClicked.
                    stPrvlgRecType = this.GetRecType(obj);
                    switch(stPrvlgRecType)
                    {
                        case PrivilegeRecordType.Entity:
                            CEntityInfo cEntityInfo = (CEntityInfo)obj;
                         
                            if(this.m_hashEntityList != null)
                            {
                                // Every entity starts fully permitted here, whatever objStEntity
                                // holds: all four flags are set, ReadWrite on each property and
                                // RaiseSubscribe on each event.
                                cEntityInfo.bRaise = true;
                                cEntityInfo.bRead = true;
                                cEntityInfo.bSubscribe = true;
                                cEntityInfo.bWrite = true;
                                // The loop is bounded by iPropsCount, not by the array's length,
                                // so iPropsCount must not exceed the length of stArrProperties.
                                // The events loop below relies on iEventsCount in the same way.
                                for(int i = 0; i < cEntityInfo.iPropsCount; i++)
                                {
                                    cEntityInfo.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                }

                                for(int i = 0; i < cEntityInfo.iEventsCount; i++)
                                {
                                    cEntityInfo.stArrEvents[i].objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                }
    
                                // The Hashtable uses its default comparer, so string keys match
                                // case-sensitively: "Order" and "order" become two entries. The
                                // flags above are stamped before this check, so a duplicate is
                                // modified and then dropped.
                                if(!this.m_hashEntityList.Contains(cEntityInfo.stEntityNameIdInfo.bstrEntityName))
                                {
                                    this.m_hashEntityList.Add(cEntityInfo.stEntityNameIdInfo.bstrEntityName, cEntityInfo);
                                    this.m_strEntityList.Add(cEntityInfo.stEntityNameIdInfo.bstrEntityName);
                                }
                            }
                            break;

                        case PrivilegeRecordType.View:
                            
                            CViewInfo cViewInfo = (CViewInfo)obj;
                            if(this.m_hashViewList != null)
                            {
                                // Unlike the entity case, the default here is written only into
                                // records that are kept. A duplicate view name is skipped
                                // untouched.
                                if(!this.m_hashViewList.Contains(cViewInfo.stViewNameIdInfo.bstrEntityName))
                                {
                                    // Views take the current static default rather than a fixed
                                    // value, so a default changed on the root earlier applies
                                    // here.
                                    cViewInfo.bVisible = Convert.ToByte(bViewVisible);
                                    this.m_hashViewList.Add(cViewInfo.stViewNameIdInfo.bstrEntityName, cViewInfo);
                                    this.m_strViewList.Add(cViewInfo.stViewNameIdInfo.bstrEntityName);
                                }
                            }
                            break;

                        case PrivilegeRecordType.TF:
                            
                            BRISARIAInfo brisaRiaInfo = (BRISARIAInfo)obj;
                            if(this.m_hashTFList != null)
                            {
                                if(!this.m_hashTFList.Contains(brisaRiaInfo.stTFNameIdInfo.bstrEntityName))
                                {
                                    // Tool functions take the current static Invoke default.
                                    brisaRiaInfo.bInvoke = Convert.ToByte(bTFInvoke);
                                    this.m_hashTFList.Add(brisaRiaInfo.stTFNameIdInfo.bstrEntityName, brisaRiaInfo);
                                    this.m_strTFList.Add(brisaRiaInfo.stTFNameIdInfo.bstrEntityName);
                                }
                            }
                            break;
                    }
                }

                
            }
        }

        /// <summary>
        /// The name box gets a prompt such as "Enter Privilege Name". Because it is not empty,
        /// saving without replacing it reaches the character check, and the spaces make it invalid.
        /// </summary>
        private void PopulatePrivilegeDetailsInUI()
        {
            this.PopulateTreeViewWithPrvlgUIDetails();
            this.m_txtBoxPrvlgName.Text = "Enter " + m_strPrivilege + " Name";
        }

        /// <summary>
        /// Builds three roots: Entities (entity &gt; Properties/Events &gt; leaf), Views and Tool
        /// Functionalities. Unlike the tables, repeated names produce repeated nodes. All three
        /// roots are added even when they have no children.
        /// </summary>
        private void PopulateTreeViewWithPrvlgUIDetails()
        {
            if(this.objDecodeRecList != null)
            {
                // Clearing here as well means the tree never holds nodes from two fills, even when
                // this method is reached without AddNewClicked having emptied it first.
                this.m_treeViewEntity.Nodes.Clear();

                // These three texts are the keys the selection and click handlers compare against.
                // Renaming one here needs the same change in AfterSelect, in both Reset methods
                // and in all three Associate methods.
                TreeNode entityTreeNode = new TreeNode("Entities");
                TreeNode viewTreeNode = new TreeNode("Views");
                TreeNode tfTreeNode = new TreeNode("Tool Functionalities");
                PrivilegeRecordType stPrvlgRecType;
                
                foreach (object obj in this.objDecodeRecList)
                {
                    stPrvlgRecType = this.GetRecType(obj);
                    switch(stPrvlgRecType)
                    {
                        case PrivilegeRecordType.Entity:

                            CEntityInfo cEntityInfo = (CEntityInfo)obj;
                            // The node text is the entity name, the same string used as the table
                            // key. That is how AfterSelect and AssociateEnityValue find the record
                            // again.
                            TreeNode nodeTreeEntity = new TreeNode(cEntityInfo.stEntityNameIdInfo.bstrEntityName);
                            
                            // Group nodes appear only when there is something under them. For
                            // example, an entity with 2 properties and 0 events gets a Properties
                            // node with 2 leaves and no Events node.
                            if(cEntityInfo.iPropsCount > 0)
                            {
                                TreeNode nodeTreeEntityProp = new TreeNode("Properties");
                                
                                for(int i = 0; i < cEntityInfo.iPropsCount; i++)
                                {
                                    TreeNode nodePropChild = new TreeNode(cEntityInfo.stArrProperties[i].strPropertyName);
                                    nodeTreeEntityProp.Nodes.Add(nodePropChild);
                                }

                                nodeTreeEntity.Nodes.Add(nodeTreeEntityProp);
                            }

                            if(cEntityInfo.iEventsCount > 0)
                            {
                                TreeNode nodeTreeEntityEvent = new TreeNode("Events");
                                
                                for(int j = 0; j < cEntityInfo.iEventsCount; j++)
                                {
                                    TreeNode nodeEventChild = new TreeNode(cEntityInfo.stArrEvents[j].strEventName);
                                    nodeTreeEntityEvent.Nodes.Add(nodeEventChild);
                                }

                                nodeTreeEntity.Nodes.Add(nodeTreeEntityEvent);
                            }
                            entityTreeNode.Nodes.Add(nodeTreeEntity);
                                                
                            break;

                        case PrivilegeRecordType.View:

                            CViewInfo cViewInfo = (CViewInfo)obj;
                            TreeNode nodeTreeView = new TreeNode(cViewInfo.stViewNameIdInfo.bstrEntityName);
                            viewTreeNode.Nodes.Add(nodeTreeView);
                            break;

                        case PrivilegeRecordType.TF:

                            BRISARIAInfo brisaRiaInfo = (BRISARIAInfo)obj;
                            TreeNode nodeTreeTF = new TreeNode(brisaRiaInfo.stTFNameIdInfo.bstrEntityName);
                            tfTreeNode.Nodes.Add(nodeTreeTF);
                            break;
                    }
                }

                if(entityTreeNode != null)
                  this.m_treeViewEntity.Nodes.Add(entityTreeNode);
                if(viewTreeNode != null)
                  this.m_treeViewEntity.Nodes.Add(viewTreeNode);
                if(tfTreeNode != null)
                  this.m_treeViewEntity.Nodes.Add(tfTreeNode);
            }

           
            // ExpandAll runs even when the list is null. In that case it only expands whatever
            // nodes the tree already held.
            this.m_treeViewEntity.ExpandAll();
        }

     
        /// <summary>
        /// Classifies by the simple type name only. Null, or any type not listed, falls through to
        /// Entity.
        /// </summary>
        private PrivilegeRecordType GetRecType(object obj)
        {
            PrivilegeRecordType rtnRecType = PrivilegeRecordType.Entity;
            if(obj != null)
            {
                if(obj.GetType().Name.Equals("CEntityInfo"))
                   rtnRecType = PrivilegeRecordType.Entity;
                else if(obj.GetType().Name.Equals("CViewInfo"))
                    rtnRecType = PrivilegeRecordType.View;
                else if(obj.GetType().Name.Equals("BRISARIAInfo"))
                    rtnRecType = PrivilegeRecordType.TF;
            }
            return rtnRecType;
        }

        /// <summary>
        /// Returns true when the name contains any character outside A-Z, a-z, 0-9 and underscore,
        /// so true means invalid. For example, "abc_1" gives false and "ab c" gives true.
        /// Regex.Match throws on null, and any exception yields false.
        /// </summary>
        private bool ValidatePrivilegeName(string strPrivilege)
        {
            bool bSuccess = false; 
            try
            {
                // The negated class matches the first disallowed character anywhere in the input,
                // and one hit is enough for Success. For example, "ab-c" matches at "-", while
                // "ab_c9" has no match.
                Regex AlphaNumLogin = new Regex(@"[^A-Za-z0-9_]");
                Match LoginResult = AlphaNumLogin.Match(strPrivilege);
                // We need to check for non-match
                bSuccess = LoginResult.Success;

            }
            catch(Exception)
            {
            }

            return bSuccess;
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure: name empty, disallowed
        /// character, name too long, name already used, description empty, description too long.
        /// Only then are the arrays built, encoded and sent.
        /// </summary>
        private void m_btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
            // Every length check here works on trimmed text. A name of only spaces counts as
            // empty, and " abc " counts as 3 characters.
            if(m_txtBoxPrvlgName.Text.Trim().Length <= 0)
            {
                MessageBox.Show( m_strPrivilege + " name can not be null. Please enter the " + m_strPrivilege + " Name", 
                                "New " + m_strPrivilege);
                this.m_txtBoxPrvlgName.Focus();
                return;
            }
            else if(ValidatePrivilegeName(m_txtBoxPrvlgName.Text.Trim()))
            {
                 // Only inner spaces or symbols get this far, because the check ran on the trimmed
                 // name. For example, " abc " passes, while "a b" and the untouched "Enter
                 // Privilege Name" prompt both fail.
                 MessageBox.Show("Enter the Valid " + m_strPrivilege + " name which doesn't contains any special characters", 
                                 "New " + m_strPrivilege);
                 this.m_txtBoxPrvlgName.Focus();
                 return;
            }
            else if(m_txtBoxPrvlgName.Text.Trim().Length > MAX_PRIVILEGE_LENGTH)
            {
                // Over-long input is selected and then cleared, so the user retypes from an empty
                // box.
                MessageBox.Show( m_strPrivilege + " Name can not be more than " + MAX_PRIVILEGE_LENGTH.ToString() + 
                                " char long. Please reenter " + m_strPrivilege +  " name.", "New " + m_strPrivilege);
                this.m_txtBoxPrvlgName.Focus();
                this.m_txtBoxPrvlgName.SelectAll();
                this.m_txtBoxPrvlgName.Clear();
                return;

            }

            //Check whether the privilege name already exist or not
            ArrayList arrPrivileges = GlobalMethods.GetAllPrivileges();
            // Each element of the returned list is cast to Privilege. Names collide after
            // upper-casing with the current culture, so "Admin" and "ADMIN" count as the same.
            foreach (Privilege objPrivilege in arrPrivileges )
                {
                    // The first stored name that clashes stops the loop and returns. The
                    // description is not examined until the name is accepted, so the user always
                    // corrects the name first.
                    if ( objPrivilege.Name.Equals( this.m_txtBoxPrvlgName.Text.Trim() ) ||
                         objPrivilege.Name.ToUpper().Equals( this.m_txtBoxPrvlgName.Text.Trim().ToUpper() ) )
                    {
                        MessageBox.Show( "The " + m_strPrivilege + " name already exist. Please give a new " + m_strPrivilege + " name",
                                        "New " + m_strPrivilege );
                        this.m_txtBoxPrvlgName.Focus();
                        return;
                    }
                }
			
            // The description gets only the empty and length checks, with no character check.
            // Spaces and symbols are accepted, e.g. "Reads orders, no edits" passes.
            if(m_txtBoxPrvlgDesc.Text.Trim().Length <= 0)
            {
                MessageBox.Show( m_strPrivilege + " description can not be null. Please enter the " + m_strPrivilege + " description", 
                                "New " + m_strPrivilege);
                return;
            }
            
            // The description uses the same limit as the name.
            if(m_txtBoxPrvlgDesc.Text.Trim().Length > MAX_PRIVILEGE_LENGTH)
            {
                MessageBox.Show(   m_strPrivilege + " Description can not be more than " + MAX_PRIVILEGE_LENGTH.ToString() + 
                                " char long. Please reenter " + m_strPrivilege +  " description.", "New " + m_strPrivilege);
                this.m_txtBoxPrvlgDesc.Focus();
                this.m_txtBoxPrvlgDesc.SelectAll();
                this.m_txtBoxPrvlgDesc.Clear();
                return;
            }

            // A new name record is made on every save attempt. Nothing from an earlier failed
            // attempt carries over into it.
            this.objStPrvlgNameIdInfo = new stPrvlgNameIdInfo();

            // The raw box text is stored here, while the checks above worked on the trimmed copy.
            this.objStPrvlgNameIdInfo.strPrvlgName = m_txtBoxPrvlgName.Text;
            this.objStPrvlgNameIdInfo.strPrvlgDescription = m_txtBoxPrvlgDesc.Text;

            //Entities Movement
            if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0)
            {
                // Arrays are sized by the table count and filled from the order lists, so the
                // encoded order follows objDecodeRecList. When a kind has no entries its array
                // keeps its current value, which is null after CleanUp.
                this.objStEntityCol = new CEntityInfo[this.m_hashEntityList.Count];
                // The counter advances only for names that still have a table entry. With 3 names
                // all present, slots 0, 1 and 2 are filled in list order.
                int iEntityCtr = 0;
                foreach(string strTemp in this.m_strEntityList)
                {
                    if(this.m_hashEntityList[strTemp] != null)
                    {
                        this.objStEntityCol[iEntityCtr++] = (CEntityInfo)this.m_hashEntityList[strTemp];
                    }
                }
            }

            //Views Movement
            if(this.m_hashViewList != null && this.m_hashViewList.Count > 0)
            {
                this.objStViewCol = new CViewInfo[this.m_hashViewList.Count];
                int iViewCtr = 0;
                // Views are copied the same way as entities, so they reach the encoder in the
                // order the names were first seen.
                foreach(string strTemp in this.m_strViewList)
                {
                    if(this.m_hashViewList[strTemp] != null)
                    {
                        this.objStViewCol[iViewCtr++] = (CViewInfo)this.m_hashViewList[strTemp];
                    }
                }
            }

            //TFs Movement
            if(this.m_hashTFList != null && this.m_hashTFList.Count > 0)
            {
                this.objStTFCol = new BRISARIAInfo[this.m_hashTFList.Count];
                int iTFCtr = 0;
                foreach(string strTemp in this.m_strTFList)
                {
                    if(this.m_hashTFList[strTemp] != null)
                    {
                        this.objStTFCol[iTFCtr++] = (BRISARIAInfo)this.m_hashTFList[strTemp];
                    }
                }
            }

            //Save Information
            if(this.m_objServerHandler != null)
            {
                // All three arrays go to one encode call. Any of them may be null when that kind
                // had no records on this form since the last CleanUp.
                this.objPrvlgStructArr = this.m_objServerHandler.EncodePrvlgDetails(this.objStEntityCol, this.objStViewCol, this.objStTFCol);
            }

            //All validations and successful assignments finished..now complete the transaction.
            if(!this.m_objServerHandler.CreatePrivilege(ref this.objStPrvlgNameIdInfo, this.objPrvlgStructArr))
            {
                // On a failed create the form keeps the entered text and all permission tables, so
                // saving can be retried.
                return;
            }

            // Clean-up happens only after the server accepted the privilege, then the main form is
            // told to move on.
            this.CleanUp();
            
            // MdiParent is read again here rather than relying on AddNewClicked having set
            // m_parentForm.
            m_parentForm = (UMMainForm)this.MdiParent;
            m_parentForm.m_SavePrvlgNew_Click(string.Empty);

            }catch(Exception oException)
            {
                // Any exception from validation, encoding or the server call ends here. It is
                // shown with its full text and the form stays open.
                MessageBox.Show("Fails while creating New " + m_strPrivilege + " \nDetails - " + oException.ToString(),
                                "New " + m_strPrivilege );
            }
        }

        /// <summary>
        /// Empties the working tables, order lists and arrays. The static defaults and objStEntity
        /// are left as they are and carry into the next AddNewClicked.
        /// </summary>
        private void CleanUp()
        {
            if(this.objDecodeRecList != null)
              this.objDecodeRecList.Clear();
            
            // Each order list is cleared together with its table, so the pair is empty for the
            // next FillHashListsWithData. When a table is already empty, it and its list are both
            // skipped.
            if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0)
            {
                this.m_hashEntityList.Clear();
                this.m_strEntityList.Clear();
            }

            if(this.m_hashViewList != null && this.m_hashViewList.Count > 0)
            {
                this.m_hashViewList.Clear();
                this.m_strViewList.Clear();
            }

            if(this.m_hashTFList != null && this.m_hashTFList.Count > 0)
            {
                this.m_hashTFList.Clear();
                this.m_strTFList.Clear();
            }

            if(this.objStEntityCol != null)
                this.objStEntityCol = null;
            
            if(this.objStViewCol != null)
                this.objStViewCol = null;

            if(this.objStTFCol != null)
                this.objStTFCol = null;

            if(this.objPrvlgStructArr != null)
                this.objPrvlgStructArr = null;
            
             this.iRecordTypeSize = 1;
        }

        private void m_btnClose_Click(object sender, System.EventArgs e)
        {
            // Closing discards the collected data and hands back to the main form the same way a
            // successful save does.
            this.CleanUp();
            
            m_parentForm = (UMMainForm)this.MdiParent;
            m_parentForm.m_SavePrvlgNew_Click(string.Empty);
        }
  
        /// <summary>
        /// Roots and group nodes are recognised by their text alone. An entity, view or tool
        /// function literally named "Entities", "Views", "Tool Functionalities", "Properties" or
        /// "Events" is treated as that group node.
        /// </summary>
        private void m_treeViewEntity_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //Reset Chk Boxes for given Privilege category return on clicking on Entities, Views, TFs, Properties, Events
            if(e.Node.Text.Equals("Entities") || e.Node.Text.Equals("Views") || e.Node.Text.Equals("Tool Functionalities") ||
               e.Node.Text.Equals("Properties") || e.Node.Text.Equals("Events"))
            {
              // Without this return, the Entities root would reach the per-item loader, look up a
              // record named "Entities", find none and show every box unchecked instead of the
              // defaults.
              this.ResetDefaultActionSettings(e.Node.Text);
              return;
            }
            else if ( e.Node.Parent != null && e.Node.Parent.Parent != null && e.Node.Parent.Parent.Parent != null)
            {
                // For a property or event leaf, the great-grandparent is the Entities root and the
                // grandparent is the entity.
                string strTemp = e.Node.Parent.Parent.Parent.Text;
                if(strTemp.Equals("Entities"))
                {
                    TreeNode nodeEntity = e.Node.Parent.Parent;
                    string strEntityName = nodeEntity.Text;
                    if(this.m_hashEntityList != null && this.m_hashEntityList[strEntityName] != null)
                    {
                        CEntityInfo objEntityInfo = (CEntityInfo)this.m_hashEntityList[strEntityName];
                    }
                }
            }
            // Every other node (entity, property, event, view or tool function) gets its check
            // boxes loaded from its own stored record.
            this.ResetTypeSpcificActionSettings(e.Node);
        }

        /// <summary>
        /// Sets up the panel for a root or group node. Roots show the stored defaults. For the
        /// Properties and Events groups every box ends up hidden, so nothing can be changed there.
        /// </summary>
        private void ResetDefaultActionSettings(string strNodeTxt)
        {
            // Only these five texts have a case, and AfterSelect passes only these five. Any other
            // text would leave the panel exactly as it was.
            switch(strNodeTxt)
            {
                case "Entities":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxRead.Enabled = true;
                     this.m_chkBoxWrite.Enabled = true;
                     this.m_chkBoxRaise.Enabled = true;
                     this.m_chkBoxSubscribe.Enabled = true;
                     // The root shows objStEntity. After individual entity edits, these values may
                     // no longer match the flags stored on any particular entity.
                     this.m_chkBoxRead.Checked = this.objStEntity.bRead;
                     this.m_chkBoxWrite.Checked = this.objStEntity.bWrite;
                     this.m_chkBoxRaise.Checked = this.objStEntity.bRaise;
                     this.m_chkBoxSubscribe.Checked = this.objStEntity.bSubscribe;
                     this.m_chkBoxRead.Visible = true;
                     this.m_chkBoxWrite.Visible = true;
                     this.m_chkBoxRaise.Visible = true;
                     this.m_chkBoxSubscribe.Visible = true;
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxInvoke.Hide();
                     break;

                case "Properties":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxRead.Enabled = this.objStEntity.bRead;
                     this.m_chkBoxWrite.Enabled = this.objStEntity.bRead;
                     this.m_chkBoxRead.Checked = false;
                     this.m_chkBoxWrite.Checked = false;
                     this.m_chkBoxRead.Visible = false;
                     this.m_chkBoxWrite.Visible = false;
                     this.m_chkBoxRaise.Hide();
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxInvoke.Hide();
                     this.m_chkBoxSubscribe.Hide();
                     break;

                case "Events":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxRaise.Enabled = true;
                     this.m_chkBoxSubscribe.Enabled = true;
                     this.m_chkBoxRaise.Checked = this.objStEntity.bRaise;
                     this.m_chkBoxSubscribe.Checked = this.objStEntity.bSubscribe;
                     this.m_chkBoxRaise.Visible = false;
                     this.m_chkBoxSubscribe.Visible = false;
                     this.m_chkBoxRead.Hide();
                     this.m_chkBoxWrite.Hide();
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxInvoke.Hide();
                     break;
                
                case "Views":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxVisible.Enabled = true;
                     // The Views root shows the shared static default rather than any one view's
                     // byte. A value set here in one form instance shows up again in the next.
                     this.m_chkBoxVisible.Checked = bViewVisible;
                     this.m_chkBoxVisible.Visible = true;
                     this.m_chkBoxRead.Hide();
                     this.m_chkBoxWrite.Hide();
                     this.m_chkBoxRaise.Hide();
                     this.m_chkBoxSubscribe.Hide();
                     this.m_chkBoxInvoke.Hide();
                     break;

                case "Tool Functionalities":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxInvoke.Enabled = true;
                     this.m_chkBoxInvoke.Checked = bTFInvoke;
                     this.m_chkBoxInvoke.Visible = true;
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxRead.Hide();
                     this.m_chkBoxWrite.Hide();
                     this.m_chkBoxRaise.Hide();
                     this.m_chkBoxSubscribe.Hide();
                     break;
            }
        }

        /// <summary>
        /// Chooses the case from the parent's text: an entity's parent is "Entities", a property
        /// leaf's is "Properties" and an event leaf's is "Events". Boxes are cleared first, so a
        /// node with no stored record shows everything unchecked.
        /// </summary>
        private void ResetTypeSpcificActionSettings(TreeNode objSelectedNode)
        {
            // A node without a parent uses its own text, so a root passed in is matched against
            // the root-name cases and looked up by its own name.
            string strRootNode;
            if(objSelectedNode.Parent != null)
                strRootNode = objSelectedNode.Parent.Text;
            else
                strRootNode = objSelectedNode.Text;

            string strCurrNode = objSelectedNode.Text;
            
            switch(strRootNode)
            {
                case "Entities":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxRead.Enabled = true;
                     this.m_chkBoxWrite.Enabled = true;
                     this.m_chkBoxRaise.Enabled = true;
                     this.m_chkBoxSubscribe.Enabled = true;
                     this.m_chkBoxRead.Checked = false;
                     this.m_chkBoxWrite.Checked = false;
                     this.m_chkBoxRaise.Checked = false;
                     this.m_chkBoxSubscribe.Checked = false;
                     if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0)
                     {
                         // The lookup uses the selected node's own text, which is the entity name
                         // for a child of the Entities root. A missing name leaves the four boxes
                         // unchecked.
                         if(this.m_hashEntityList[strCurrNode] != null)
                         {
                             CEntityInfo objCEntity = (CEntityInfo)this.m_hashEntityList[strCurrNode];
                             this.m_chkBoxRead.Checked = objCEntity.bRead;
                             this.m_chkBoxWrite.Checked = objCEntity.bWrite;
                             this.m_chkBoxRaise.Checked = objCEntity.bRaise;
                             this.m_chkBoxSubscribe.Checked = objCEntity.bSubscribe;
                         }
                     }
                     this.m_chkBoxRead.Visible = true;
                     this.m_chkBoxWrite.Visible = true;
                     this.m_chkBoxRaise.Visible = true;
                     this.m_chkBoxSubscribe.Visible = true;
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxInvoke.Hide();
                        break;

                case "Properties":
                     this.m_panelActions.Enabled = true;
                     this.m_chkBoxRead.Enabled = true;
                     this.m_chkBoxWrite.Enabled = true;
                     this.m_chkBoxRead.Checked = false;
                     this.m_chkBoxWrite.Checked = false;
                     string strParentNode = null;
                     // For a property leaf, the grandparent is the entity node, and its text is
                     // the key into the entity table.
                     if(objSelectedNode.Parent.Parent != null)
                         strParentNode = objSelectedNode.Parent.Parent.Text;
                     if(strParentNode != null)
                     {
                         if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0)                        
                         {
                             if(this.m_hashEntityList[strParentNode] != null)
                             {
                                 CEntityInfo stEntity = (CEntityInfo)this.m_hashEntityList[strParentNode];

                                 if(stEntity.stArrProperties != null)
                                 {
                                     // If no property of that name is found, NoPerm remains and
                                     // both boxes show unchecked. With repeated names the first
                                     // one wins.
                                     PropertyAccessPerm  objPropAccessPerm = PropertyAccessPerm.NoPerm; 
                                     for(int i = 0; i < stEntity.iPropsCount; i++)
                                     {
                                         if(stEntity.stArrProperties[i].strPropertyName.Equals(strCurrNode))
                                         {
                                             objPropAccessPerm = stEntity.stArrProperties[i].objEnumPropPerm;
                                             break;
                                         }
                                     }

                                     // Read checks only Read, Write checks only Write, ReadWrite
                                     // checks both and NoPerm neither. AssociateEnityValue applies
                                     // the reverse mapping, so a value shown here and saved
                                     // without changes is stored as it was.
                                     switch(objPropAccessPerm)
                                     {
                                         case PropertyAccessPerm.NoPerm:
                                             this.m_chkBoxRead.Checked = false;
                                             this.m_chkBoxWrite.Checked = false;
                                             break;
                                         
                                         case PropertyAccessPerm.Read:
                                             this.m_chkBoxRead.Checked = true;
                                             this.m_chkBoxWrite.Checked = false;
                                             break;
                                         
                                         case PropertyAccessPerm.Write:
                                             this.m_chkBoxRead.Checked = false;
                                             this.m_chkBoxWrite.Checked = true;
                                             break;

                                         case PropertyAccessPerm.ReadWrite:    
                                             this.m_chkBoxRead.Checked = true;
                                             this.m_chkBoxWrite.Checked = true;
                                             break;
                                     }
                                 }
                             }
                         }
                     }
                     this.m_chkBoxRead.Visible = true;
                     this.m_chkBoxWrite.Visible = true;
                     this.m_chkBoxRaise.Hide();
                     this.m_chkBoxVisible.Hide();
                     this.m_chkBoxInvoke.Hide();
                     this.m_chkBoxSubscribe.Hide();
                     break;

                case "Events":
                    this.m_panelActions.Enabled = true;
                    this.m_chkBoxRaise.Enabled = true;
                    this.m_chkBoxSubscribe.Enabled = true;
                    this.m_chkBoxRaise.Checked = false;
                    this.m_chkBoxSubscribe.Checked = false;
                    string strEntityTxt = null;
                    // For an event leaf, the grandparent is the entity node, and its text is the
                    // key into the entity table.
                    if(objSelectedNode.Parent.Parent != null)
                        strEntityTxt = objSelectedNode.Parent.Parent.Text;
                    if(strEntityTxt != null)
                    {
                        if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0 && this.m_hashEntityList[strEntityTxt] != null)
                        {
                            CEntityInfo stEntity = (CEntityInfo)this.m_hashEntityList[strEntityTxt];
                            if(stEntity.stArrEvents != null)
                            {
                                // If no event of that name is found, NoAction remains and both
                                // boxes show unchecked. With repeated names the first one wins.
                                EventAccessPerm objEventAccessPerm = EventAccessPerm.NoAction;
                                for(int i = 0; i < stEntity.iEventsCount; i++)
                                {
                                    if(stEntity.stArrEvents[i].strEventName.Equals(strCurrNode))
                                    {
                                        objEventAccessPerm = stEntity.stArrEvents[i].objEnumEventPerm;
                                        break;
                                    }
                                }

                                // This mirrors the event mapping in AssociateEnityValue:
                                // RaiseSubscribe checks both boxes, Raise and Subscribe check one
                                // each, and NoAction checks neither.
                                switch(objEventAccessPerm)
                                {
                    
                                    case EventAccessPerm.NoAction:
                                        this.m_chkBoxRaise.Checked = false;
                                        this.m_chkBoxSubscribe.Checked = false;
                                        break;

                                    case EventAccessPerm.Raise:
                                        this.m_chkBoxRaise.Checked = true;
                                        this.m_chkBoxSubscribe.Checked = false;
                                        break;

                                    case EventAccessPerm.RaiseSubscribe:
                                        this.m_chkBoxRaise.Checked = true;
                                        this.m_chkBoxSubscribe.Checked = true;
                                        break;

                                    case EventAccessPerm.Subscribe:
                                        this.m_chkBoxRaise.Checked = false;
                                        this.m_chkBoxSubscribe.Checked = true;
                                        break;
                                }

                            }
                        }
                    }
                    this.m_chkBoxRaise.Visible = true;
                    this.m_chkBoxSubscribe.Visible = true;
                    this.m_chkBoxRead.Hide();
                    this.m_chkBoxWrite.Hide();
                    this.m_chkBoxVisible.Hide();
                    this.m_chkBoxInvoke.Hide();
                    break;

                case "Views":
                    this.m_panelActions.Enabled = true;
                    this.m_chkBoxVisible.Enabled = true;
                    this.m_chkBoxVisible.Checked = false;
                    if(this.m_hashViewList != null && this.m_hashViewList.Count > 0 && this.m_hashViewList[strCurrNode] != null)
                    {
                        CViewInfo objCView = (CViewInfo)this.m_hashViewList[strCurrNode];
                        // bVisible is a byte, and any nonzero value shows as checked.
                        this.m_chkBoxVisible.Checked = Convert.ToBoolean(objCView.bVisible);
                    }				 
                    this.m_chkBoxVisible.Visible = true;
                    this.m_chkBoxRead.Hide();
                    this.m_chkBoxWrite.Hide();
                    this.m_chkBoxRaise.Hide();
                    this.m_chkBoxSubscribe.Hide();
                    this.m_chkBoxInvoke.Hide();
                    break;

                case "Tool Functionalities":
                    this.m_panelActions.Enabled = true;
                    this.m_chkBoxInvoke.Enabled = true;
                    this.m_chkBoxInvoke.Checked = false;            
                    if(this.m_hashTFList != null && this.m_hashTFList.Count > 0 && this.m_hashTFList[strCurrNode] != null)
                    {
                        BRISARIAInfo objBRISARIA = (BRISARIAInfo)this.m_hashTFList[strCurrNode];
                        // bInvoke is a byte, and any nonzero value shows as checked.
                        this.m_chkBoxInvoke.Checked = Convert.ToBoolean(objBRISARIA.bInvoke);
                    }
                    this.m_chkBoxInvoke.Visible = true;
                    this.m_chkBoxVisible.Hide();
                    this.m_chkBoxRead.Hide();
                    this.m_chkBoxWrite.Hide();
                    this.m_chkBoxRaise.Hide();
                    this.m_chkBoxSubscribe.Hide();
                    break;
            }
        }

        /// <summary>
        /// Returns the last property with the given name. Returns a new stPropertyInfo when none
        /// matches or the array is null.
        /// </summary>
        private stPropertyInfo GetStProperty(string strPropName, ref CEntityInfo stEntity)
        {
            stPropertyInfo objStProperty;
            objStProperty = new stPropertyInfo();

            if(stEntity.stArrProperties != null)
            {
                for(int i = 0; i < stEntity.iPropsCount; i++)
                {
                    if(stEntity.stArrProperties[i].strPropertyName.Equals(strPropName))
                    {
                        // There is no break, so every one of iPropsCount entries is scanned and a
                        // later match overwrites an earlier one.
                        objStProperty = stEntity.stArrProperties[i];
                    }
                }
            }
            
            return objStProperty;
        }

        /// <summary>
        /// Returns the last event with the given name. Returns a new stEventInfo when none matches
        /// or the array is null.
        /// </summary>
        private stEventInfo GetStEvent(string strEventName, ref CEntityInfo stEntity)
        {
            stEventInfo objStEvent;
            objStEvent = new stEventInfo();

            if(stEntity.stArrEvents != null)
            {
                for(int i = 0; i < stEntity.iEventsCount; i++)
                {
                    if(stEntity.stArrEvents[i].strEventName.Equals(strEventName))
                    {
                        // There is no break, so every one of iEventsCount entries is scanned and a
                        // later match overwrites an earlier one.
                        objStEvent = stEntity.stArrEvents[i];
                    }
                }
            }

            return objStEvent;
        }

        /// <summary>
        /// Writes the check boxes back into the entity table for the selected node. The parent's
        /// text chooses the target: under "Entities" the whole entity, under "Properties" one
        /// property, under "Events" one event. A node with no parent and the text "Entities"
        /// updates the root defaults and every entity.
        /// </summary>
        private void AssociateEnityValue()
        {            
            TreeNode tempTreeNode = null;            
            string strParentNodeOfEntity = "";
            string strTheEntityName = null;

            // A click made while no node is selected writes nothing, and the box simply keeps its
            // new Checked state.
            if(this.m_treeViewEntity.SelectedNode != null)
            {
                if(this.m_treeViewEntity.SelectedNode.Parent != null)
                {
                    // The parent's text picks the case. A view or tool function leaf has a parent
                    // that matches none of the cases here, so nothing is written for it.
                    strParentNodeOfEntity = this.m_treeViewEntity.SelectedNode.Parent.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    if(tempTreeNode != null)
                    {
                        switch(strParentNodeOfEntity)
                        {
                            //if Entity is selected
                            case "Entities":
                                // The record is fetched by the node's text, but the write-back
                                // below uses the name stored inside the record as its key.
                                CEntityInfo stEntityInfo = new CEntityInfo();
                                if(this.m_hashEntityList != null && this.m_hashEntityList[strTheEntityName] != null)
                                {
                                    stEntityInfo = (CEntityInfo)this.m_hashEntityList[strTheEntityName];
                                }
                                // Entity flags are copied straight from the four boxes. For
                                // example, Read and Raise checked gives bRead and bRaise true and
                                // leaves bWrite and bSubscribe false.
                                stEntityInfo.bRead = this.m_chkBoxRead.Checked;
                                stEntityInfo.bWrite = this.m_chkBoxWrite.Checked;
                                stEntityInfo.bRaise = this.m_chkBoxRaise.Checked;
                                stEntityInfo.bSubscribe = this.m_chkBoxSubscribe.Checked;
                                // Entity-level boxes overwrite every property and event of the
                                // entity. Read and Write give ReadWrite, Read alone gives Read,
                                // Write alone gives Write, and neither gives NoPerm. Raise and
                                // Subscribe map the same way onto RaiseSubscribe, Raise, Subscribe
                                // and NoAction.
                                for(int i = 0; i < stEntityInfo.iPropsCount; i++)
                                {
                                    if(stEntityInfo.stArrProperties != null)
                                    {
                                        if(m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                        {
                                            stEntityInfo.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                        }
                                        else if(m_chkBoxRead.Checked && !m_chkBoxWrite.Checked)
                                        {
                                            stEntityInfo.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.Read;
                                        }
                                        else if(m_chkBoxWrite.Checked && !m_chkBoxRead.Checked)
                                        {
                                            stEntityInfo.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.Write;
                                        }
                                        else
                                        {
                                            stEntityInfo.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.NoPerm;
                                        }
                                    }
                                }
                                
                                for(int i = 0; i < stEntityInfo.iEventsCount; i++)
                                {
                                    if(stEntityInfo.stArrEvents != null)
                                    {
                                        if(m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                        {
                                            stEntityInfo.stArrEvents[i].objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                        }
                                        else if(m_chkBoxRaise.Checked && !m_chkBoxSubscribe.Checked)
                                        {
                                            stEntityInfo.stArrEvents[i].objEnumEventPerm = EventAccessPerm.Raise;
                                        }
                                        else if(m_chkBoxSubscribe.Checked && !m_chkBoxRaise.Checked)
                                        {
                                            stEntityInfo.stArrEvents[i].objEnumEventPerm = EventAccessPerm.Subscribe;
                                        }
                                        else
                                        {
                                            stEntityInfo.stArrEvents[i].objEnumEventPerm = EventAccessPerm.NoAction;
                                        }
                                    }
                                }

                                // Writing through the indexer replaces the stored record for that
                                // key with the edited one.
                                if(this.m_hashEntityList != null)
                                {
                                    if(this.m_hashEntityList[stEntityInfo.stEntityNameIdInfo.bstrEntityName] != null)
                                    {
                                        this.m_hashEntityList[stEntityInfo.stEntityNameIdInfo.bstrEntityName] = stEntityInfo;
                                    }
                                    else
                                    {
                                        this.m_hashEntityList.Add(stEntityInfo.stEntityNameIdInfo.bstrEntityName, stEntityInfo);
                                    }
                                }
                                // The Visible box is hidden again because it shares its position
                                // with Subscribe, and entity nodes never use the Visible action.
                                this.m_chkBoxVisible.Hide();
                                // Checking Write on an entity also turns on the root Write
                                // default, which AddNewClicked and the Entities root show later.
                                // Nothing here turns it off.
                                if(this.m_chkBoxWrite.Checked)
                                {
                                    objStEntity.bWrite = true;
                                }
                                break;

                            //if Property is selected
                            case "Properties":
                                stPropertyInfo objStProp = new stPropertyInfo();
                                string strParentNodeOfEntityTemp = null;
                                CEntityInfo cEntityInfo = new CEntityInfo();
                                // A property leaf sits under Properties, which sits under the
                                // entity, so the entity name is two levels up.
                                if(tempTreeNode.Parent.Parent != null)
                                    strParentNodeOfEntityTemp = tempTreeNode.Parent.Parent.Text;
                                if(strParentNodeOfEntityTemp != null && this.m_hashEntityList != null && this.m_hashEntityList[strParentNodeOfEntityTemp] != null)
                                {
                                    cEntityInfo = (CEntityInfo)this.m_hashEntityList[strParentNodeOfEntityTemp];
                                }

                                // The property's current record is fetched by the leaf's text, and
                                // its permission is then replaced using only the Read and Write
                                // boxes.
                                objStProp = this.GetStProperty(tempTreeNode.Text, ref cEntityInfo);

                                if(m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                {
                                    objStProp.objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                }
                                else if(m_chkBoxRead.Checked && !m_chkBoxWrite.Checked)
                                {
                                    objStProp.objEnumPropPerm = PropertyAccessPerm.Read;
                                }
                                else if(m_chkBoxWrite.Checked && !m_chkBoxRead.Checked)
                                {
                                    objStProp.objEnumPropPerm = PropertyAccessPerm.Write;
                                }
                                else
                                {
                                    objStProp.objEnumPropPerm = PropertyAccessPerm.NoPerm;
                                }

                                // Only the first property with the matching name is replaced.
                                for(int i = 0; i < cEntityInfo.iPropsCount; i++)
                                {
                                    if(cEntityInfo.stArrProperties[i].strPropertyName.Equals(objStProp.strPropertyName))
                                    {
                                        cEntityInfo.stArrProperties[i] = objStProp;
                                        break;
                                    }
                                }

                                // Write on a single property also sets Write on its entity and on
                                // the root default.
                                if(m_chkBoxWrite.Checked)
                                {
                                    cEntityInfo.bWrite = true;
                                    objStEntity.bWrite = true;
                                }

                                if(this.m_hashEntityList != null)
                                {
                                    if(this.m_hashEntityList[cEntityInfo.stEntityNameIdInfo.bstrEntityName] != null)
                                    {
                                        this.m_hashEntityList[cEntityInfo.stEntityNameIdInfo.bstrEntityName] = cEntityInfo;
                                    }
                                    else
                                    {
                                        this.m_hashEntityList.Add(cEntityInfo.stEntityNameIdInfo.bstrEntityName, cEntityInfo);
                                    }
                                }

                                break;

                            //if Event is selected
                            case "Events":
                                stEventInfo objStEvent = new stEventInfo();                            
                                string strParentNodeOfEntityTmp = null;
                                CEntityInfo stEntity = new CEntityInfo();
                                // An event leaf sits under Events, which sits under the entity, so
                                // the entity name is two levels up.
                                if(tempTreeNode.Parent.Parent != null)
                                    strParentNodeOfEntityTmp = tempTreeNode.Parent.Parent.Text;
                                if(strParentNodeOfEntityTmp != null && this.m_hashEntityList != null && this.m_hashEntityList[strParentNodeOfEntityTmp] != null)
                                {
                                    stEntity = (CEntityInfo)this.m_hashEntityList[strParentNodeOfEntityTmp];
                                }
                                
                                objStEvent = this.GetStEvent(tempTreeNode.Text, ref stEntity);
                                // For example, Subscribe checked with Raise unchecked gives
                                // EventAccessPerm.Subscribe, and both unchecked gives NoAction.
                                if(m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                {
                                    objStEvent.objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                }
                                else if(m_chkBoxRaise.Checked && !m_chkBoxSubscribe.Checked)
                                {
                                    objStEvent.objEnumEventPerm = EventAccessPerm.Raise;
                                }
                                else if(m_chkBoxSubscribe.Checked && !m_chkBoxRaise.Checked)
                                {
                                    objStEvent.objEnumEventPerm = EventAccessPerm.Subscribe;
                                }
                                else
                                {
                                    objStEvent.objEnumEventPerm = EventAccessPerm.NoAction;
                                }

                                // Only the first event with the matching name is replaced.
                                for(int i = 0; i < stEntity.iEventsCount; i++)
                                {
                                    if(stEntity.stArrEvents[i].strEventName.Equals(objStEvent.strEventName))
                                    {
                                        stEntity.stArrEvents[i] = objStEvent;
                                        break;
                                    }
                                }

                                if(this.m_hashEntityList != null)
                                {
                                    if(this.m_hashEntityList[stEntity.stEntityNameIdInfo.bstrEntityName] != null)
                                    {
                                        this.m_hashEntityList[stEntity.stEntityNameIdInfo.bstrEntityName] = stEntity;
                                    }
                                    else
                                    {
                                        this.m_hashEntityList.Add(stEntity.stEntityNameIdInfo.bstrEntityName, stEntity);
                                    }
                                }
                            
                                break;
                        }
                    }
                }
                else
                {
                    // Among nodes without a parent, only the Entities root is handled. With the
                    // Views or Tool Functionalities root selected, these four boxes are hidden,
                    // and nothing here changes.
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    // On the Entities root the boxes become the new defaults and are pushed onto
                    // every entity, property and event. This overrides choices made earlier on
                    // individual nodes.
                    if(strTheEntityName == "Entities")
                    {
                        this.objStEntity.bRaise = this.m_chkBoxRaise.Checked;
                        this.objStEntity.bRead = this.m_chkBoxRead.Checked;
                        this.objStEntity.bSubscribe = this.m_chkBoxSubscribe.Checked;
                        this.objStEntity.bWrite = this.m_chkBoxWrite.Checked;
                

                        if(this.m_hashEntityList != null && this.m_hashEntityList.Count > 0)
                        {
                            // The keys are copied into an array before the loop because the loop
                            // assigns through the indexer. Changing a Hashtable while enumerating
                            // its Keys makes the enumerator throw InvalidOperationException.
                            System.Collections.ICollection icCol = this.m_hashEntityList.Keys;
                            string [] strAry = new string[this.m_hashEntityList.Count];
                            int iCtr = 0;
                            foreach(string s in icCol)
                            {
                                strAry[iCtr++] = s;
                            }

                            for(int m = 0; m < strAry.Length; m++)
                            {
                                // Each stored entity takes the root flags, and then every property
                                // and event takes the mapped permission. For example, Read only
                                // with Raise and Subscribe off gives every property Read and every
                                // event NoAction.
                                CEntityInfo stEntity = (CEntityInfo) this.m_hashEntityList[strAry[m]];
                                stEntity.bRaise = this.objStEntity.bRaise;
                                stEntity.bRead = this.objStEntity.bRead;
                                stEntity.bSubscribe = this.objStEntity.bSubscribe;
                                stEntity.bWrite = this.objStEntity.bWrite;

                                // Unlike the per-entity branch, there is no null check on the
                                // arrays here. A non-zero iPropsCount or iEventsCount requires a
                                // real array behind it.
                                for(int i = 0; i < stEntity.iPropsCount; i++)
                                {
                                    if(m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                    {
                                        stEntity.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                    }
                                    else if(m_chkBoxRead.Checked)
                                    {
                                        stEntity.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.Read;
                                    }
                                    else if(m_chkBoxWrite.Checked)
                                    {
                                        stEntity.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.Write;
                                    }
                                    else
                                    {
                                        stEntity.stArrProperties[i].objEnumPropPerm = PropertyAccessPerm.NoPerm;
                                    }
                                }
                                    
                                for(int i = 0; i < stEntity.iEventsCount; i++)
                                {
                                    if(m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                    {
                                        stEntity.stArrEvents[i].objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                    }
                                    else if(m_chkBoxRaise.Checked)
                                    {
                                        stEntity.stArrEvents[i].objEnumEventPerm = EventAccessPerm.Raise;
                                    }
                                    else if(m_chkBoxSubscribe.Checked)
                                    {
                                        stEntity.stArrEvents[i].objEnumEventPerm = EventAccessPerm.Subscribe;
                                    }
                                    else
                                    {
                                        stEntity.stArrEvents[i].objEnumEventPerm = EventAccessPerm.NoAction;
                                    }
                                }

                                // The edited record is stored back under the key taken from the
                                // copied key array, so no key is added or removed.
                                this.m_hashEntityList[strAry[m]] = stEntity;
                            }

                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Same scheme for views: a view leaf takes its own Visible flag, and the Views root sets
        /// the static default and applies it to every view.
        /// </summary>
        private void AssociateViewValue()
        {            
            TreeNode tempTreeNode = null;            
            string strParentNodeOfEntity = "";
            string strTheEntityName = null;

            if(this.m_treeViewEntity.SelectedNode != null)
            {
                if(this.m_treeViewEntity.SelectedNode.Parent != null)
                {
                    strParentNodeOfEntity = this.m_treeViewEntity.SelectedNode.Parent.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    if(tempTreeNode != null)
                    {
                        // Only view leaves are handled. A Visible click with any other child node
                        // selected changes nothing.
                        if(strParentNodeOfEntity == "Views")
                        {
                            CViewInfo stViewInfo = new CViewInfo();
                            if(this.m_hashViewList != null && this.m_hashViewList[strTheEntityName] != null)
                            {
                                stViewInfo = (CViewInfo)this.m_hashViewList[strTheEntityName];
                            }            

                            // Convert.ToByte turns checked into 1 and unchecked into 0.
                            // Convert.ToBoolean reverses this when the view is shown again.
                            stViewInfo.bVisible = Convert.ToByte(this.m_chkBoxVisible.Checked);

                            if(this.m_hashViewList != null)
                            {
                                if(this.m_hashViewList[stViewInfo.stViewNameIdInfo.bstrEntityName] != null)
                                {
                                    this.m_hashViewList[stViewInfo.stViewNameIdInfo.bstrEntityName] = stViewInfo;
                                }
                                else
                                {
                                    this.m_hashViewList.Add(stViewInfo.stViewNameIdInfo.bstrEntityName,stViewInfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    if(strTheEntityName == "Views")
                    {
                        bViewVisible = this.m_chkBoxVisible.Checked;
                        
                        if(this.m_hashViewList != null && this.m_hashViewList.Count > 0)
                        {
                            // Keys are copied first because the loop below assigns through the
                            // indexer, which would break an enumeration of Keys.
                            System.Collections.ICollection icCol = this.m_hashViewList.Keys;
                            string [] strAry = new string[this.m_hashViewList.Count];
                            int iCtr = 0;
                            foreach(string s in icCol)
                            {
                                strAry[iCtr++] = s;
                            }
                            for(int i = 0; i < strAry.Length; i++)
                            {
                                CViewInfo stView = (CViewInfo) this.m_hashViewList[strAry[i]];
                                // Every view gets the new default, including views changed one by
                                // one before. Unchecking Visible on the root sets bVisible to 0
                                // for all of them.
                                stView.bVisible = Convert.ToByte(bViewVisible);
                                this.m_hashViewList[strAry[i]] = stView;
                            }
                            
                        }                        
                    }
                }
            } 
        }

        /// <summary>
        /// Same scheme for tool functions with the Invoke flag: a leaf sets its own, and the root
        /// sets the static default and applies it to all.
        /// </summary>
        private void AssociateTFsValue()
        {            
            TreeNode tempTreeNode = null;            
            string strParentNodeOfEntity = "";
            string strTheEntityName = null;

            if(this.m_treeViewEntity.SelectedNode != null)
            {
                if(this.m_treeViewEntity.SelectedNode.Parent != null)
                {
                    strParentNodeOfEntity = this.m_treeViewEntity.SelectedNode.Parent.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    if(tempTreeNode != null)
                    {
                        if(strParentNodeOfEntity == "Tool Functionalities")
                        {
                            BRISARIAInfo stTFInfo = new BRISARIAInfo();
                            if(this.m_hashTFList != null && this.m_hashTFList[strTheEntityName] != null)
                            {
                                stTFInfo = (BRISARIAInfo)this.m_hashTFList[strTheEntityName];
                            }
                            // Convert.ToByte turns checked into 1 and unchecked into 0. Any
                            // nonzero byte shows as checked when the node is selected again.
                            stTFInfo.bInvoke = Convert.ToByte(this.m_chkBoxInvoke.Checked);

                            if(this.m_hashTFList != null)
                            {
                                if(this.m_hashTFList[stTFInfo.stTFNameIdInfo.bstrEntityName] != null)
                                {
                                    this.m_hashTFList[stTFInfo.stTFNameIdInfo.bstrEntityName] = stTFInfo;
                                }
                                else
                                {
                                    this.m_hashTFList.Add(stTFInfo.stTFNameIdInfo.bstrEntityName, stTFInfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    strTheEntityName = this.m_treeViewEntity.SelectedNode.Text;
                    tempTreeNode = this.m_treeViewEntity.SelectedNode;
                    if(strTheEntityName == "Tool Functionalities")
                    {
                        bTFInvoke = this.m_chkBoxInvoke.Checked;
                        if(this.m_hashTFList != null && this.m_hashTFList.Count > 0)
                        {
                            // Keys are copied first because the loop below assigns through the
                            // indexer, which would break an enumeration of Keys.
                            System.Collections.ICollection icCol = this.m_hashTFList.Keys;
                            string [] strAry = new string[this.m_hashTFList.Count];
                            int iCtr = 0;
                            foreach(string s in icCol)
                            {
                                strAry[iCtr++] = s;
                            }
                            for(int i = 0; i < strAry.Length; i++)
                            {
                                BRISARIAInfo stTF = (BRISARIAInfo) this.m_hashTFList[strAry[i]];
                                // Every tool function gets the same byte, which replaces any
                                // choice made earlier on a single leaf.
                                stTF.bInvoke = Convert.ToByte(bTFInvoke);
                                this.m_hashTFList[strAry[i]] = stTF;
                            }
                        }
                    }
                }

            } 

        }


        /// <summary>
        /// These handlers use Click rather than CheckedChanged. With AutoCheck, Checked is already
        /// toggled when Click fires. The programmatic Checked assignments made on node selection
        /// raise no Click, so selecting a node never writes back into the tables.
        /// </summary>
        private void m_chkBoxWrite_Click(object sender, System.EventArgs e)
        {
            // Checking Write also checks Read before the values are stored, so from this box Write
            // arrives together with Read (ReadWrite). Unchecking Read afterwards can still leave
            // Write on its own, which maps to PropertyAccessPerm.Write.
            if(m_chkBoxWrite.Checked)
            {
                m_chkBoxRead.Checked = true;
            }
            AssociateEnityValue();
        }

        private void m_chkBoxRead_Click(object sender, System.EventArgs e)
        {
            // AssociateEnityValue reads the boxes themselves rather than the sender, so Read,
            // Write, Raise and Subscribe can all share it.
            AssociateEnityValue();
        }

        private void m_chkBoxRaise_Click(object sender, System.EventArgs e)
        {
            AssociateEnityValue();
        }

        private void m_chkBoxSubscribe_Click(object sender, System.EventArgs e)
        {
            AssociateEnityValue();
        }

        private void m_chkBoxVisible_Click(object sender, System.EventArgs e)
        {
            // Only the view table and the Visible default can change here. The entity and tool
            // function tables are untouched.
            AssociateViewValue(); 
        }

        private void m_chkBoxInvoke_Click(object sender, System.EventArgs e)
        {
            // Only the tool function table and the Invoke default can change here. The entity and
            // view tables are untouched.
            AssociateTFsValue();
        }  
    }
}
