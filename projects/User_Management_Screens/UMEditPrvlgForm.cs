/*
 * Turns the inherited privilege-details view into an editor. EditPrvlgClicked loads a privilege
 * and enables editing, and after that each click on an action check box writes its state into the
 * entity, view or tool-functionality records held in the inherited hashtables. The selected tree
 * node decides which records change: a top-level Entities, Views or Tool Functionalities node
 * applies the check box to every record of that kind, while a child node changes only its own
 * record. Selecting a top-level node copies stored defaults back into the check boxes, so
 * objStEntity, bViewVisible and bTFInvoke carry state between selection and clicks. Save flattens
 * the hashtables into arrays, encodes them, updates the privilege on the server and returns
 * control to the MDI parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace User_Management_Screens
{
    /// <summary>
    /// Reuses the base form's controls, hashtables and name lists, and adds only editing behaviour:
    /// check box handlers, tree selection handling and saving.
    /// </summary>
    public class UMEditPrvlgForm : UMViewPrvlgDetailsForm
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Name, id and description sent to UpdatePrivelage. It is rebuilt on every Save and passed
        /// by ref, so the server handler may change it.
        /// </summary>
        stPrvlgNameIdInfo objStPrvlgNameIdInfo;

        /// <summary>
        /// Encoded entity, view and tool-functionality permissions produced by EncodePrvlgDetails
        /// and passed to UpdatePrivelage.
        /// </summary>
        byte[] objPrvlgStructArr;

        private static bool bUncheck, btemp;
        /// <summary>
        /// Static, so the last Visible and Invoke defaults chosen on a top-level node are shared by
        /// every instance of this form in the process. Both start false.
        /// </summary>
        private static bool bViewVisible, bTFInvoke;
        /// <summary>
        /// Default flags for the top-level Entities node. The constructor sets all four to true,
        /// and a click on that node copies all four checkbox states into it, which are then applied
        /// to every entity.
        /// </summary>
        private CEntities objStEntity;
        /// <summary>
        /// Id stored by EditPrvlgClicked and sent back on Save. It stays 0 if Save runs before any
        /// privilege has been loaded.
        /// </summary>
        private uint iPrvlgId;
        /// <summary>
        /// Label used in the group box title and in message box text and captions. The constructor
        /// replaces it when a non-empty name is supplied.
        /// </summary>
        private string m_strPrivilege = "Privilege";
        /// <summary>
        /// The label is set before InitializeComponent runs because InitializeComponent builds the
        /// "Edit ..." title from it. Example: passing "Role" makes the title "Edit Role", while
        /// null or "" keeps "Edit Privilege".
        /// </summary>
        public UMEditPrvlgForm(CServerHandler pHCMServer, string strPrivilege,string strPrivilegManager) : base(pHCMServer, strPrivilege, strPrivilegManager)
        {
            if (strPrivilege != null && strPrivilege != "")
            {
                m_strPrivilege = strPrivilege;
            }            
            InitializeComponent();
            // All four entity flags start true, so selecting the Entities node before any change
            // shows every entity check box ticked.
            objStEntity = new CEntities();
            objStEntity.bRaise = true;
            objStEntity.bRead = true;
            objStEntity.bSubscribe = true;
            objStEntity.bWrite = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Renames and retitles the inherited controls and wires the handlers that make this form
        /// editable. HideSelection is false so the chosen tree node stays highlighted while focus
        /// is on a check box, which shows the user which node a click will change. Subscribe shares
        /// the Raise handler; both lead to AssociateEntityValue, which reads both boxes.
        /// </summary>
        private void InitializeComponent()
        {
            panel1.SuspendLayout();
            SuspendLayout();

            m_gpDispRole.Name = "m_gpDispRole";
            m_gpDispRole.Text = "Edit " + m_strPrivilege;

            panel1.Name = "panel1";
            m_btnView.Name = "m_btnView";
            m_btnNew.Name = "m_btnNew";
            m_btnEdit.Name = "m_btnEdit";
            m_btnDelete.Name = "m_btnDelete";
            m_btnSave.Name = "m_btnSave";
            m_btnSave.Click += new System.EventHandler(this.m_btnSave_Click);
            m_btnClose.Name = "m_btnClose";

            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(300, 300);
            this.Name = "UMEditPrvlgForm";
            this.Text = "UMEditPrvlgForm";

            panel1.ResumeLayout(false);
            ResumeLayout(false);

            m_treeViewEntity.HideSelection = false;
            m_treeViewEntity.AfterSelect += new TreeViewEventHandler(m_treeViewEntity_AfterSelect);
            m_chkBoxRead.Click += new System.EventHandler(this.m_chkBoxRead_Click);
            m_chkBoxWrite.Click += new System.EventHandler(this.m_chkBoxWrite_Click);
            m_chkBoxRaise.Click += new System.EventHandler(this.m_chkBoxRaise_Click);
            m_chkBoxSubscribe.Click += new System.EventHandler(this.m_chkBoxRaise_Click);
            m_chkBoxVisible.Click += new System.EventHandler(this.m_chkBoxVisible_Click);
            m_chkBoxInvoke.Click += new System.EventHandler(this.m_chkBoxInvoke_Click);
        }

        /// <summary>
        /// Loads the privilege through the base view logic, then enables the description, the
        /// action group and the Save button. Always returns true.
        /// </summary>
        public bool EditPrvlgClicked(uint PrvlgID, ref string ErrorString)
        {
            // Kept for m_btnSave_Click, which sends it back as the privilege id.
            this.iPrvlgId = PrvlgID;
            // Convert.ToInt16 throws OverflowException for ids above 32767, so larger ids fail
            // here before any control is enabled.
            ViewDetailsClicked(Convert.ToInt16(PrvlgID), ErrorString);
            m_txtBoxPrvlgDesc.Enabled = true;
            m_grpBoxAction.Enabled = true;
            m_btnSave.Visible = true;
            return true;
        }
        /// <summary>
        /// Enables the action group for any selection. It refreshes check boxes only for the five
        /// top-level category nodes; other nodes leave them unchanged.
        /// </summary>
        private void m_treeViewEntity_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_grpBoxAction.Enabled = true;
            if (e.Node.Text.Equals("Entities") || e.Node.Text.Equals("Views") || e.Node.Text.Equals("Tool Functionalities") || e.Node.Text.Equals("Properties") || e.Node.Text.Equals("Events"))
            {
                switch (e.Node.Text)
                {
                    // Shows the stored entity defaults so a later click starts from the values
                    // last applied to all entities.
                    case "Entities":
                        m_chkBoxRead.Checked = objStEntity.bRead;
                        m_chkBoxWrite.Checked = objStEntity.bWrite;

                        m_chkBoxRaise.Checked = objStEntity.bRaise;
                        m_chkBoxSubscribe.Checked = objStEntity.bSubscribe;
                        break;
                    // All six action check boxes end up hidden, whether through Visible = false or
                    // Hide().
                    case "Events":
                        m_chkBoxRaise.Visible = false;
                        m_chkBoxSubscribe.Visible = false;
                        m_chkBoxRead.Hide();
                        m_chkBoxWrite.Hide();
                        m_chkBoxVisible.Hide();
                        m_chkBoxInvoke.Hide();
                        break;
                    // As with Events, all six action check boxes end up hidden here.
                    case "Properties":
                        m_chkBoxRead.Visible = false;
                        m_chkBoxWrite.Visible = false;
                        m_chkBoxRaise.Hide();
                        m_chkBoxVisible.Hide();
                        m_chkBoxInvoke.Hide();
                        m_chkBoxSubscribe.Hide();
                        break;
                    // Restores the static defaults, which start false on first use.
                    case "Views":
                        m_chkBoxVisible.Checked = bViewVisible;
                        break;
                    case "Tool Functionalities":
                        m_chkBoxInvoke.Checked = bTFInvoke;
                        break;
                }
            }
        }

        /// <summary>
        /// Linear search by event name over the first iEventsCount entries. There is no break, so
        /// with duplicate names the last match wins; with no match or a null array a new default
        /// stEventInfo is returned.
        /// </summary>
        private stEventInfo GetStEvent(string strEventName, ref CEntityInfo stEntity)
        {
            stEventInfo m_stEvent = new stEventInfo();

            if (stEntity.stArrEvents != null)
            {
                for (int iLoop = 0; iLoop < stEntity.iEventsCount; iLoop++)
                {
                    // String.Equals is ordinal and case-sensitive, so "Open" does not match
                    // "open".
                    if (stEntity.stArrEvents[iLoop].strEventName.Equals(strEventName))
                    {
                        m_stEvent = stEntity.stArrEvents[iLoop];
                    }
                }
            }

            return m_stEvent;
        }
        /// <summary>
        /// Same search as GetStEvent, applied to properties: the last match among the first
        /// iPropsCount entries, or a new default stPropertyInfo.
        /// </summary>
        private stPropertyInfo GetStProperty(string strPropName, ref CEntityInfo stEntity)
        {
            stPropertyInfo m_stProperty = new stPropertyInfo();
            if (stEntity.stArrProperties != null)
            {
                for (int iLoop = 0; iLoop < stEntity.iPropsCount; iLoop++)
                {
                    if (stEntity.stArrProperties[iLoop].strPropertyName.Equals(strPropName))
                    {
                        m_stProperty = stEntity.stArrProperties[iLoop];
                    }
                }
            }

            return m_stProperty;
        }
        /// <summary>
        /// Validates the description, collects the three record sets in list order, encodes them,
        /// updates the server, then cleans up and notifies the MDI parent. Any exception is shown
        /// in a message box and the form stays open.
        /// </summary>
        private void m_btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Trim means a description of only spaces is rejected the same way as an empty
                // one.
                if (m_txtBoxPrvlgDesc.Text.Trim().Length <= 0)
                {
                    MessageBox.Show(m_strPrivilege + " description can not be null. Please enter the " + m_strPrivilege + " description", "Edit " + m_strPrivilege);
                    return;
                }
                objStPrvlgNameIdInfo = new stPrvlgNameIdInfo();
                objStPrvlgNameIdInfo.iPrvlgId = iPrvlgId;
                objStPrvlgNameIdInfo.strPrvlgName = m_txtBoxPrvlgName.Text;
                objStPrvlgNameIdInfo.strPrvlgDescription = m_txtBoxPrvlgDesc.Text;
                // The array is sized from the name list, not from the hashtable. Names with no
                // hashtable entry are skipped without leaving gaps, so unused slots sit at the
                // end. Example: a list of 3 names where the second is missing fills indices 0 and
                // 1 and leaves index 2 at its default value.
                if (m_HashEntInfoArr != null && m_HashEntInfoArr.Count > 0)
                {
                    // When the hashtable is null or empty, objStEntityCol is not reassigned here
                    // and keeps whatever value it already had.
                    objStEntityCol = new CEntityInfo[m_strEntityList.Count];
                    int iIndex = 0;
                    foreach (string strEntity in m_strEntityList)
                    {
                        if (m_HashEntInfoArr[strEntity] != null)
                            objStEntityCol[iIndex++] = (CEntityInfo)m_HashEntInfoArr[strEntity];
                    }
                }
                // Same flattening for views, ordered by m_strViewList.
                if (m_HashViewInfoArr != null && m_HashViewInfoArr.Count > 0)
                {
                    objStViewCol = new CViewInfo[m_strViewList.Count];
                    int iIndex = 0;
                    foreach (string strView in m_strViewList)
                    {
                        if (m_HashViewInfoArr[strView] != null)
                            objStViewCol[iIndex++] = (CViewInfo)m_HashViewInfoArr[strView];
                    }
                }
                // Same flattening for tool functionalities, ordered by m_strTFList.
                if (m_HashTFInfoArr != null && m_HashTFInfoArr.Count > 0)
                {
                    objStTFCol = new BRISARIAInfo[m_strTFList.Count];
                    int iIndex = 0;
                    foreach (string strTF in m_strTFList)
                    {
                        if (m_HashTFInfoArr[strTF] != null)
                            objStTFCol[iIndex++] = (BRISARIAInfo)m_HashTFInfoArr[strTF];
                    }
                }
                // The null check covers only encoding. objPrvlgStructArr keeps its earlier value
                // when the handler is null.
                if (m_objServerHandler != null)
                {
                    objPrvlgStructArr = m_objServerHandler.EncodePrvlgDetails(objStEntityCol, objStViewCol, objStTFCol);
                }

                // If the update returns false the method exits without clean-up, so the form and
                // its edits remain.
                if (!m_objServerHandler.UpdatePrivelage(ref objStPrvlgNameIdInfo, objPrvlgStructArr))
                    return;

                CleanUp();
                // Requires an MDI parent of type UMMainForm. Any other parent makes the cast
                // throw, and the catch block reports it.
                m_parentForm = (UMMainForm)MdiParent;
                m_parentForm.m_SavePrvlgNew_Click(string.Empty);
            }
            catch (Exception exp)
            {
                // The message text is fixed to "Privilege" and does not use m_strPrivilege.
                MessageBox.Show("Fails while editing the Privilege \nDetails - " + exp.ToString(), "Edit " + m_strPrivilege);
            }
        }
        /// <summary>
        /// Applies the four entity check boxes to the selected node. An entity node changes that
        /// entity and cascades to all its properties and events. A Properties or Events child
        /// changes one item of the entity two levels up. The top-level Entities node changes every
        /// entity.
        /// </summary>
        private void AssociateEntityValue()
        {
            TreeNode selNode = null;
            string strParent = "";
            string strSelNode = null;

            if (m_treeViewEntity.SelectedNode != null)
            {
                if (m_treeViewEntity.SelectedNode.Parent != null)
                {
                    strParent = m_treeViewEntity.SelectedNode.Parent.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    if (selNode != null)
                    {
                        // Only child nodes under "Entities", "Properties" or "Events" are handled;
                        // any other parent is ignored.
                        switch (strParent)
                        {
                            case "Entities":
                                {
                                    CEntityInfo stEntity = new CEntityInfo();
                                    // If no record is stored under the node text, a new default
                                    // CEntityInfo is edited instead and then added under the name
                                    // it holds.
                                    if (m_HashEntInfoArr != null && m_HashEntInfoArr[strSelNode] != null)
                                        stEntity = (CEntityInfo)m_HashEntInfoArr[strSelNode];

                                    stEntity.bRead = m_chkBoxRead.Checked;
                                    stEntity.bWrite = m_chkBoxWrite.Checked;
                                    stEntity.bRaise = m_chkBoxRaise.Checked;
                                    stEntity.bSubscribe = m_chkBoxSubscribe.Checked;
                                    // Maps the two flags to one permission. Read and Write give
                                    // ReadWrite, Read alone gives Read, Write alone gives Write,
                                    // and neither gives NoPerm. Example: Read ticked and Write
                                    // unticked sets every property to Read.
                                    for (int iLoop = 0; iLoop < stEntity.iPropsCount; iLoop++)
                                    {
                                        if (stEntity.stArrProperties != null)
                                        {
                                            if (m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                                stEntity.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                            else if (m_chkBoxRead.Checked && !m_chkBoxWrite.Checked)
                                                stEntity.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.Read;
                                            else if (m_chkBoxWrite.Checked && !m_chkBoxRead.Checked)
                                                stEntity.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.Write;
                                            else
                                                stEntity.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.NoPerm;
                                        }

                                    }
                                    // Same mapping for events: Raise and Subscribe give
                                    // RaiseSubscribe, one of them gives Raise or Subscribe, and
                                    // neither gives NoAction.
                                    for (int iLoop = 0; iLoop < stEntity.iEventsCount; iLoop++)
                                    {
                                        if (stEntity.stArrEvents != null)
                                        {
                                            if (m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                                stEntity.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                            else if (m_chkBoxRaise.Checked && !m_chkBoxSubscribe.Checked)
                                                stEntity.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.Raise;
                                            else if (m_chkBoxSubscribe.Checked && !m_chkBoxRaise.Checked)
                                                stEntity.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.Subscribe;
                                            else
                                                stEntity.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.NoAction;
                                        }

                                    }
                                    // The record is removed and added again under the entity name
                                    // it holds. This replaces the original entry only when that
                                    // name equals the node text used for the lookup.
                                    if (m_HashEntInfoArr != null)
                                    {
                                        if (m_HashEntInfoArr[stEntity.stEntityNameIdInfo.bstrEntityName] != null)
                                            m_HashEntInfoArr.Remove(stEntity.stEntityNameIdInfo.bstrEntityName);

                                        m_HashEntInfoArr.Add(stEntity.stEntityNameIdInfo.bstrEntityName, stEntity);
                                    }
                                    m_chkBoxVisible.Hide();
                                    // Ticking Write on one entity also turns on the Write default
                                    // for the top-level Entities node. Unticking never clears it
                                    // here.
                                    if (m_chkBoxWrite.Checked)
                                    {
                                        objStEntity.bWrite = true;
                                    }
                                }
                                break;
                            case "Properties":
                                {
                                    stPropertyInfo m_stProperty = new stPropertyInfo();
                                    string strEntityName = null;
                                    CEntityInfo stEntity = new CEntityInfo();
                                    // The entity name comes from the grandparent node, following
                                    // the tree shape entity > Properties > property. Without a
                                    // grandparent, a default record is used.
                                    if (selNode.Parent.Parent != null)
                                        strEntityName = selNode.Parent.Parent.Text;
                                    if (strEntityName != null && m_HashEntInfoArr != null && m_HashEntInfoArr[strEntityName] != null)
                                        stEntity = (CEntityInfo)m_HashEntInfoArr[strEntityName];

                                    // Starts from the stored property, so fields other than the
                                    // permission are kept.
                                    m_stProperty = GetStProperty(selNode.Text, ref stEntity);
                                    if (m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                        m_stProperty.objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                    else if (m_chkBoxRead.Checked && !m_chkBoxWrite.Checked)
                                        m_stProperty.objEnumPropPerm = PropertyAccessPerm.Read;
                                    else if (m_chkBoxWrite.Checked && !m_chkBoxRead.Checked)
                                        m_stProperty.objEnumPropPerm = PropertyAccessPerm.Write;
                                    else
                                        m_stProperty.objEnumPropPerm = PropertyAccessPerm.NoPerm;

                                    // Only the first property with the same name is replaced. A
                                    // default property, whose name is null, can't match, so the
                                    // array is left unchanged.
                                    for (int iLoop = 0; iLoop < stEntity.iPropsCount; iLoop++)
                                    {
                                        if (stEntity.stArrProperties[iLoop].strPropertyName.Equals(m_stProperty.strPropertyName))
                                        {
                                            stEntity.stArrProperties[iLoop] = m_stProperty;
                                            break;
                                        }
                                    }
                                    // Write on one property also marks its whole entity and the
                                    // top-level Entities default as writable.
                                    if (m_chkBoxWrite.Checked)
                                    {
                                        stEntity.bWrite = true;
                                        objStEntity.bWrite = true;
                                    }
                                    // Remove does nothing for a missing key, and Add then inserts
                                    // the record under its own entity name.
                                    m_HashEntInfoArr.Remove(stEntity.stEntityNameIdInfo.bstrEntityName);
                                    m_HashEntInfoArr.Add(stEntity.stEntityNameIdInfo.bstrEntityName, stEntity);
                                }
                                break;
                            case "Events":
                                {
                                    stEventInfo m_stEvent = new stEventInfo();
                                    string strEntityName = null;
                                    CEntityInfo stEntity = new CEntityInfo();
                                    if (selNode.Parent.Parent != null)
                                        strEntityName = selNode.Parent.Parent.Text;
                                    if (strEntityName != null && m_HashEntInfoArr != null && m_HashEntInfoArr[strEntityName] != null)
                                        stEntity = (CEntityInfo)m_HashEntInfoArr[strEntityName];
                                    // Same flow as the Properties case, using the event helpers
                                    // and the Raise and Subscribe boxes.
                                    m_stEvent = GetStEvent(selNode.Text, ref stEntity);
                                    if (m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                        m_stEvent.objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                    else if (m_chkBoxRaise.Checked && !m_chkBoxSubscribe.Checked)
                                        m_stEvent.objEnumEventPerm = EventAccessPerm.Raise;
                                    else if (m_chkBoxSubscribe.Checked && !m_chkBoxRaise.Checked)
                                        m_stEvent.objEnumEventPerm = EventAccessPerm.Subscribe;
                                    else
                                        m_stEvent.objEnumEventPerm = EventAccessPerm.NoAction;

                                    for (int iLoop = 0; iLoop < stEntity.iEventsCount; iLoop++)
                                    {
                                        if (stEntity.stArrEvents[iLoop].strEventName.Equals(m_stEvent.strEventName))
                                        {
                                            stEntity.stArrEvents[iLoop] = m_stEvent;
                                            break;
                                        }
                                    }
                                    // Stores the updated entity again under its own name, as in
                                    // the Properties case.
                                    m_HashEntInfoArr.Remove(stEntity.stEntityNameIdInfo.bstrEntityName);
                                    m_HashEntInfoArr.Add(stEntity.stEntityNameIdInfo.bstrEntityName, stEntity);
                                }
                                break;
                        }
                    }
                }
                else
                {
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    // For a root node, only "Entities" is handled.
                    if (strSelNode == "Entities")
                    {
                        objStEntity.bRaise = m_chkBoxRaise.Checked;
                        objStEntity.bRead = m_chkBoxRead.Checked;
                        objStEntity.bSubscribe = m_chkBoxSubscribe.Checked;
                        objStEntity.bWrite = m_chkBoxWrite.Checked;
                        if (m_HashEntInfoArr != null && m_HashEntInfoArr.Count > 0)
                        {

                            // The keys are copied into an array first so that the loop below can
                            // assign through the indexer without writing to the collection while
                            // its Keys are being enumerated.
                            ICollection key = m_HashEntInfoArr.Keys;
                            string[] strKeyArray = new string[m_HashEntInfoArr.Count];
                            int iIndex = 0;
                            foreach (string KeyEntity in key)
                            {
                                strKeyArray[iIndex++] = KeyEntity;
                            }
                            for (int iTemp = 0; iTemp < strKeyArray.Length; iTemp++)
                            {
                                CEntityInfo stEntityInfo = (CEntityInfo)m_HashEntInfoArr[strKeyArray[iTemp]];
                                stEntityInfo.bRaise = objStEntity.bRaise;
                                stEntityInfo.bRead = objStEntity.bRead;
                                stEntityInfo.bSubscribe = objStEntity.bSubscribe;
                                stEntityInfo.bWrite = objStEntity.bWrite;

                                // Same permission mapping as for a single entity. Here the arrays
                                // are indexed without a null check, so a non-zero count requires a
                                // filled array.
                                for (int iLoop = 0; iLoop < stEntityInfo.iPropsCount; iLoop++)
                                {
                                    if (m_chkBoxRead.Checked && m_chkBoxWrite.Checked)
                                        stEntityInfo.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.ReadWrite;
                                    else if (m_chkBoxRead.Checked)
                                        stEntityInfo.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.Read;
                                    else if (m_chkBoxWrite.Checked)
                                        stEntityInfo.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.Write;
                                    else
                                        stEntityInfo.stArrProperties[iLoop].objEnumPropPerm = PropertyAccessPerm.NoPerm;
                                }
                                for (int iLoop = 0; iLoop < stEntityInfo.iEventsCount; iLoop++)
                                {
                                    if (m_chkBoxRaise.Checked && m_chkBoxSubscribe.Checked)
                                        stEntityInfo.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.RaiseSubscribe;
                                    else if (m_chkBoxRaise.Checked)
                                        stEntityInfo.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.Raise;
                                    else if (m_chkBoxSubscribe.Checked)
                                        stEntityInfo.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.Subscribe;
                                    else
                                        stEntityInfo.stArrEvents[iLoop].objEnumEventPerm = EventAccessPerm.NoAction;
                                }
                                // Writes the updated record back under its original key.
                                m_HashEntInfoArr[strKeyArray[iTemp]] = stEntityInfo;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the Visible check box to the selected view node, or to every view when the
        /// top-level "Views" node is selected.
        /// </summary>
        private void AssociateViewsValue()
        {
            TreeNode selNode = null;
            string strParent = "";
            string strSelNode = null;

            if (m_treeViewEntity.SelectedNode != null)
            {
                if (m_treeViewEntity.SelectedNode.Parent != null)
                {
                    strParent = m_treeViewEntity.SelectedNode.Parent.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    if (selNode != null)
                    {
                        switch (strParent)
                        {
                            case "Views":
                                {
                                    CViewInfo stView = new CViewInfo();
                                    if (m_HashViewInfoArr != null && m_HashViewInfoArr[strSelNode] != null)
                                        stView = (CViewInfo)m_HashViewInfoArr[strSelNode];

                                    // Convert.ToByte(bool) stores 1 for ticked and 0 for unticked.
                                    stView.bVisible = Convert.ToByte(m_chkBoxVisible.Checked);
                                    if (m_HashViewInfoArr != null)
                                    {
                                        // Re-stored under the view's own name, so the entry is
                                        // replaced only when that name equals the node text.
                                        if (m_HashViewInfoArr[stView.stViewNameIdInfo.bstrEntityName] != null)
                                            m_HashViewInfoArr.Remove(stView.stViewNameIdInfo.bstrEntityName);

                                        m_HashViewInfoArr.Add(stView.stViewNameIdInfo.bstrEntityName, stView);
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    if (strSelNode == "Views")
                    {
                        // Saved in the static default that m_treeViewEntity_AfterSelect shows
                        // again when Views is selected.
                        bViewVisible = m_chkBoxVisible.Checked;
                        if (m_HashViewInfoArr != null && m_HashViewInfoArr.Count > 0)
                        {
                            // Keys are copied before any writes, as in AssociateEntityValue.
                            ICollection key = m_HashViewInfoArr.Keys;
                            string[] strKeyArray = new string[m_HashViewInfoArr.Count];
                            int iIndex = 0;
                            foreach (string KeyEntity in key)
                            {
                                strKeyArray[iIndex++] = KeyEntity;
                            }
                            for (int iTemp = 0; iTemp < strKeyArray.Length; iTemp++)
                            {
                                CViewInfo stViewInfo = (CViewInfo)m_HashViewInfoArr[strKeyArray[iTemp]];
                                stViewInfo.bVisible = Convert.ToByte(bViewVisible);
                                m_HashViewInfoArr[strKeyArray[iTemp]] = stViewInfo;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the Invoke check box to the selected tool-functionality node, or to every one
        /// when the top-level "Tool Functionalities" node is selected.
        /// </summary>
        private void AssociateTFsValue()
        {
            TreeNode selNode = null;
            string strParent = "";
            string strSelNode = null;

            if (m_treeViewEntity.SelectedNode != null)
            {
                if (m_treeViewEntity.SelectedNode.Parent != null)
                {
                    strParent = m_treeViewEntity.SelectedNode.Parent.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    if (selNode != null)
                    {
                        switch (strParent)
                        {
                            case "Tool Functionalities":
                                {
                                    BRISARIAInfo stTF = new BRISARIAInfo();
                                    if (m_HashTFInfoArr != null && m_HashTFInfoArr[strSelNode] != null)
                                        stTF = (BRISARIAInfo)m_HashTFInfoArr[strSelNode];

                                    // Stores 1 for ticked and 0 for unticked, then re-stores the
                                    // record under its own name, as views do.
                                    stTF.bInvoke = Convert.ToByte(m_chkBoxInvoke.Checked);
                                    if (m_HashTFInfoArr != null)
                                    {
                                        if (m_HashTFInfoArr[stTF.stTFNameIdInfo.bstrEntityName] != null)
                                            m_HashTFInfoArr.Remove(stTF.stTFNameIdInfo.bstrEntityName);

                                        m_HashTFInfoArr.Add(stTF.stTFNameIdInfo.bstrEntityName, stTF);
                                    }
                                }
                                break;
                        }
                    }                    
                }
                else
                {
                    strSelNode = m_treeViewEntity.SelectedNode.Text;
                    selNode = m_treeViewEntity.SelectedNode;
                    if (strSelNode == "Tool Functionalities")
                    {
                        // Saved in the static default shown again when the Tool Functionalities
                        // node is selected.
                        bTFInvoke = m_chkBoxInvoke.Checked;
                        if (m_HashTFInfoArr != null && m_HashTFInfoArr.Count > 0)
                        {
                            // Keys are copied before any writes, and then every record gets the
                            // same Invoke byte.
                            ICollection key = m_HashTFInfoArr.Keys;
                            string[] strKeyArray = new string[m_HashTFInfoArr.Count];
                            int iIndex = 0;
                            foreach (string KeyEntity in key)
                            {
                                strKeyArray[iIndex++] = KeyEntity;
                            }
                            for (int iTemp = 0; iTemp < strKeyArray.Length; iTemp++)
                            {
                                BRISARIAInfo stTFInfo = (BRISARIAInfo)m_HashTFInfoArr[strKeyArray[iTemp]];
                                stTFInfo.bInvoke = Convert.ToByte(bTFInvoke);
                                m_HashTFInfoArr[strKeyArray[iTemp]] = stTFInfo;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Read and Subscribe clicks apply all four entity boxes together, not only the one
        /// clicked.
        /// </summary>
        private void m_chkBoxRead_Click(object sender, System.EventArgs e)
        {            
            AssociateEntityValue();
        }

        /// <summary>
        /// Ticking Write also ticks Read before the values are applied, so a single click on Write
        /// gives ReadWrite rather than Write. Unticking Write leaves Read as it is.
        /// </summary>
        private void m_chkBoxWrite_Click(object sender, System.EventArgs e)
        {
            if (m_chkBoxWrite.Checked)
            {
                m_chkBoxRead.Checked = true;
            }
            AssociateEntityValue();
        }

        private void m_chkBoxRaise_Click(object sender, System.EventArgs e)
        {
            AssociateEntityValue();
        }

        /// <summary>
        /// Visible applies only to view nodes. AssociateViewsValue ignores any other selection.
        /// </summary>
        private void m_chkBoxVisible_Click(object sender, System.EventArgs e)
        {
            AssociateViewsValue();
        }

        /// <summary>
        /// Invoke applies only to tool-functionality nodes. AssociateTFsValue ignores any other
        /// selection.
        /// </summary>
        private void m_chkBoxInvoke_Click(object sender, System.EventArgs e)
        {
            AssociateTFsValue();
        }
    }
}
