/*
 * Shows a fixed dialog that lists device entities as checkable rows and sends the chosen profile
 * to every checked device. The caller sets NodesList and CurrentSelectedProfile, then calls
 * PopulateList. A Send Profile click copies the checked rows into m_lstNodeChecked and locks the
 * form. If a factory-state gateway is among them, the user is asked for a password on the UI
 * thread. A background thread then calls NodeManager.SendNodeProfile for each node. It marshals
 * row status, node updates and progress back through the Invoke helpers, and the last progress
 * call shows a summary and re-enables Close.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.PreCommView.Managers;
using Honeywell.WirelessTool.WirelessInterfaces;
namespace Honeywell.WirelessTool.PreCommView.GUI
{
    public partial class PrecommissionDevice : Form
    {
        #region Private Members

        /// <summary>
        /// Set only by the NodeManager constructor; the parameterless constructor leaves it null,
        /// yet sending and node updates call through it.
        /// </summary>
        private NodeManager m_objNodeManager = null;
        /// <summary>
        /// Rebuilt on every send click from the checked rows, in list order. The worker thread
        /// walks it, and UpdateProgress_Invoke uses its Count as the 100% mark.
        /// </summary>
        private List<Entity> m_lstNodeChecked = null;
        private List<Entity> m_objNodesList;
        /// <summary>
        /// The profile passed to SendNodeProfile and UpdateNodeInformation for every node in a
        /// send.
        /// </summary>
        private Entity m_objCurrentSelectedProfile;
        /// <summary>
        /// Set when a send starts and cleared only if the password prompt is cancelled. While true,
        /// ItemCheck reverts check changes and selection is cleared.
        /// </summary>
        private bool bformLocked = false;
        /// <summary>
        /// Lowered by listView1_ItemChecked while it syncs the select-all box, so
        /// chkbxSelectAll_CheckedChanged does not then check or uncheck every row.
        /// </summary>
        private bool isChecked = true;

        /// <summary>
        /// Reset before each send and read after the password dialog closes. When true, Send
        /// returns without starting the worker and the click handler unlocks the form.
        /// </summary>
        public static bool bIsPasswordCancelled = false;
        /// <summary>
        /// Only Success and Failed are used, through ToString. UpdateProgress_Invoke compares rows
        /// against the literals "Success" and "Failed", so renaming these members would break the
        /// summary counts.
        /// </summary>
        enum Status
        {
            NotStarted,
            InProgress,
            Success,
            Failed,
        }

        /// <summary>
        /// adds the image to the controls
        /// </summary>

        private ImageList imglstDevices = null;
        #endregion

        #region SetGetProperty
        /// <summary>
        /// Must be set before PopulateList, which enumerates it.
        /// </summary>
        public List<Entity> NodesList
        {
            set
            {
                m_objNodesList = value;
            }
            get
            {
                return m_objNodesList;
            }
        }

        /// <summary>
        /// A null assignment is ignored and the previous profile is kept. A non-null profile also
        /// shows its Name property in the header label.
        /// </summary>
        public Entity CurrentSelectedProfile
        {
            set
            {
                if (value != null)
                {
                    m_objCurrentSelectedProfile = value;

                    string strProfileName = value.GetPropertyValue("Name");
                    lblProfileNameValue.Text = strProfileName;
                }
            }
            get
            {
                return m_objCurrentSelectedProfile;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds only the controls; it attaches no image list and no NodeManager.
        /// </summary>
        public PrecommissionDevice()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the list view exists before the image list is attached. The image
        /// paths are relative, so they resolve against the working directory, and Image.FromFile
        /// throws if a file is missing.
        /// </summary>
        public PrecommissionDevice(NodeManager nodeManager)
            : this()
        {
            m_objNodeManager = nodeManager;
            // The order of these adds fixes the ImageIndex values that PopulateList assigns: 0
            // gateway, 1 detector types, 2 link test, 3 sounder types, 4 any other type, 5 display
            // unit.
            imglstDevices = new ImageList();
            imglstDevices.Images.Add(Image.FromFile(("Images/NAImages/LRT.gif")));
            imglstDevices.Images.Add(Image.FromFile(("Images/NAImages/Detector.gif")));
            imglstDevices.Images.Add(Image.FromFile(("Images/NAImages/MCP.gif")));
            imglstDevices.Images.Add(Image.FromFile(("Images/NAImages/Sounder.gif")));
            imglstDevices.Images.Add(Image.FromFile(("Images/LoopDevice.bmp")));
            imglstDevices.Images.Add(Image.FromFile(("Images/NAImages/LCD_UI.jpg")));
            lstviewFactoryDefaultDevices.View = View.Details;
            lstviewFactoryDefaultDevices.SmallImageList = imglstDevices;
        }
        #endregion

        #region PopulateList Devices
        /// <summary>
        /// Appends rows and never clears, so a second call duplicates them. Each row holds the
        /// padded serial, then the type text at SubItems[1], then the status at SubItems[2], and
        /// its Tag holds the entity that send and status updates read back.
        /// </summary>
        public void PopulateList()
        {
            ListViewItem myLvi = null;

            foreach (Entity node in NodesList)
            {
                myLvi = new ListViewItem();
                myLvi.Tag = node;

                //Get the node properties
                string strNodeType = node.GetPropertyValue("NodeType");
                string strSerialNumber = node.GetPropertyValue("SerialNumber");
                strSerialNumber = PreCommPlugin.GetDisplaySerialNumber(strSerialNumber);
                // Enum.Parse throws on null or unparseable text, which aborts the whole
                // population.
                NodeType deviceType = (NodeType)Enum.Parse(typeof(NodeType), strNodeType);


                // Left-pads to twelve characters, so "1234" becomes "000000001234"; a longer
                // serial is left unchanged.
                myLvi.Text = strSerialNumber.PadLeft(12, '0');

                if (deviceType == NodeType.Gateway)
                    myLvi.ImageIndex = 0;
                else if (deviceType == NodeType.HFNode || deviceType == NodeType.Sniffer)
                    myLvi.ImageIndex = 1;
                else if (deviceType == NodeType.LinkTest)
                    myLvi.ImageIndex = 2;
                else if (deviceType == NodeType.NAC || deviceType == NodeType.Meter || deviceType == NodeType.Sounder)
                    myLvi.ImageIndex = 3;
                else if (deviceType == NodeType.DisplayUnit)
                {

                    myLvi.ImageIndex = 5;
                 }
                else 
                    myLvi.ImageIndex = 4;


                myLvi.SubItems.Add(PreCommPlugin.PlugInInstance.GetNodeTypeString(deviceType));
                // The status must be the third subitem. The status updaters replace it with
                // RemoveAt(2) followed by Add, which assumes exactly three subitems.
                myLvi.SubItems.Add("Not Started");

                lstviewFactoryDefaultDevices.Items.Add(myLvi);
                lstviewFactoryDefaultDevices.Update();
            }
        }
        #endregion

        #region Update View

        /// <summary>
        /// Searches only checked rows, matches on equal SerialNumber strings and updates only the
        /// first match. It touches controls, so it must run on the UI thread. UpdateProgress_Invoke
        /// later reads the text and colour set here to count results.
        /// </summary>
        public void UpdateView(Entity node, bool bStatus)
        {

            foreach (ListViewItem myLvi in this.lstviewFactoryDefaultDevices.Items)
            {
                if (myLvi.Checked == true)
                {
                    Entity objNode = myLvi.Tag as Entity;

                    if (objNode.GetPropertyValue("SerialNumber") == node.GetPropertyValue("SerialNumber"))
                    {
                        myLvi.SubItems.RemoveAt(2);
                        myLvi.SubItems.Add((bStatus == true) ? Status.Success.ToString() : Status.Failed.ToString());

                        if (bStatus == true)
                            myLvi.BackColor = Color.LightGreen;
                        else
                            myLvi.BackColor = Color.Red;

                        lstviewFactoryDefaultDevices.Update();
                        break;
                    }
                }
            }
        }
        #endregion

        #region ChangeToInProgress Invoke
        private delegate void ChangeToInProgressCallBack(Entity node);

        /// <summary>
        /// Called from the worker thread. Invoke re-enters this method on the UI thread and blocks
        /// the worker until the row shows yellow "In Progress", so that state is visible before the
        /// send call begins.
        /// </summary>
        public void ChangeToInProgress_Invoke(Entity node)
        {
            if (this.InvokeRequired)
            {
                ChangeToInProgressCallBack callBack = new ChangeToInProgressCallBack(ChangeToInProgress_Invoke);
                this.Invoke(callBack, node);
            }
            else
            {
                foreach (ListViewItem myLvi in this.lstviewFactoryDefaultDevices.Items)
                {
                    if (myLvi.Checked == true)
                    {
                        Entity objNode = myLvi.Tag as Entity;

                        if (objNode.GetPropertyValue("SerialNumber") == node.GetPropertyValue("SerialNumber"))
                        {
                            myLvi.SubItems.RemoveAt(2);
                            myLvi.SubItems.Add("In Progress");
                            myLvi.BackColor = Color.Yellow;
                            lstviewFactoryDefaultDevices.Update();
                            break;
                        }
                    }
                }
            }
        }
        #endregion



        /// <summary>
        /// Runs on the UI thread. First it asks for a password for each factory-state gateway; each
        /// entry overwrites the static NodeManager.strPassword, and one cancel aborts before any
        /// device is contacted. It then starts the worker and returns at once, while Close stays
        /// disabled until the worker's last progress call.
        /// </summary>
        private void Send()
        {
            string strUserMessage = string.Empty;

            //ask user for password for factory fresh gateway
            foreach (Entity node in m_lstNodeChecked)
            {
                // Both properties are compared as numeric strings of the enum values, not as
                // member names.
                if (node.GetPropertyValue("NodeType") == ((int)NodeType.Gateway).ToString()
                    && node.GetPropertyValue("NodeState") == ((int)NodeState.Factory).ToString())
                {
                    if (MessageBox.Show("Please provide password for factory fresh gateway. That password shall be used for all future communication between PC Tools and gateway."
                                        , ControlStrings.MESHWIRELESSTOOL, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        PasswordForm objPasswordForm = new PasswordForm();
                        objPasswordForm.ShowDialog();
                        if (bIsPasswordCancelled)
                            return;

                        else
                           
                            NodeManager.strPassword = PasswordForm.strFactoryPassword;
                    }
                }

            }
            Thread thread = new Thread(
               delegate()
               {
                   // A one-based count of processed nodes. Passing it to UpdateProgress_Invoke
                   // lets the call for the last node, where i equals Count, trigger the summary.
                   int i = 1;

                   foreach (Entity node in m_lstNodeChecked)
                   {
                       //First change the message in progress

                       ChangeToInProgress_Invoke(node);

                       // The boolean result alone decides whether the row becomes Success or
                       // Failed.
                       if (m_objNodeManager.SendNodeProfile(node, m_objCurrentSelectedProfile))
                       {
                           UpdateControls_Invoke(node, i, true);
                       }
                       else
                       {
                           UpdateControls_Invoke(node, i, false);
                       }
                        // Runs after the row update, so the final count already sees the last
                        // row's status and colour.
                        UpdateProgress_Invoke(i);
                       ++i;
                   }
               }
           );


            // Copies the caller's culture to the worker so both threads format text the same way.
            thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // A background thread does not keep the process alive if the application exits
            // mid-send.
            thread.IsBackground = true;
            thread.Start();
        }


       

        /// <summary>
        /// creates a WirelessNode object from the node entity
        /// </summary>
        /// <param name="wirelessnode"></param>
        private WirelessNode CreateObjectNode(Entity wirelessnode)
        {
            // Properties that are null or empty leave the WirelessNode defaults in place.
            // Non-empty state and type strings go through Enum.Parse, which throws on unrecognised
            // text.
            WirelessNode deviceNode = new WirelessNode();

            string nodeTypeString = wirelessnode.GetPropertyValue("NodeType");
            string nodeStateString = wirelessnode.GetPropertyValue("NodeState");
			string strSerialNumber = wirelessnode.GetPropertyValue("SerialNumber");

            if (null != nodeStateString && nodeStateString != String.Empty)
            {
                deviceNode.State = (NodeState)Enum.Parse(typeof(NodeState), nodeStateString);
            }



            if (null != nodeTypeString && nodeTypeString != String.Empty)
            {
                deviceNode.Type = (NodeType)Enum.Parse(typeof(NodeType), nodeTypeString);
            }

			//form node object for serial number
			if (null != strSerialNumber && strSerialNumber != string.Empty)
				deviceNode.SerialNo = strSerialNumber;

            return deviceNode;
        }
       
        /// <summary>
        /// Authenticates each checked node on a new thread, but Join blocks the caller until every
        /// node is done, so the call is synchronous.
        /// </summary>
        private void Invoke_Authenticate()
        {
            Thread thread = new Thread(delegate()
            {
                foreach (Entity node in m_lstNodeChecked)
                {
                    m_objNodeManager.Authenticated(CreateObjectNode(node));                    
                }

            });

            thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            thread.IsBackground = true;
            thread.Start();
            thread.Join();
        }

        #region UpdateControl Invoke
        private delegate void UpdateControlsCallBack(Entity node, int i, bool bStatus);

        /// <summary>
        /// On success, the profile is recorded on the node through UpdateNodeInformation before the
        /// row is repainted; a failure updates only the row.
        /// </summary>
        private void UpdateControls_Invoke(Entity node, int i, bool bStatus)
        {
            if (this.InvokeRequired)
            {
                UpdateControlsCallBack callBack = new UpdateControlsCallBack(UpdateControls_Invoke);
                this.Invoke(callBack, node, i, bStatus);
            }
            else
            {
                if (bStatus == true)
                {
                    //Update node information
                    m_objNodeManager.UpdateNodeInformation(node, m_objCurrentSelectedProfile);
                }

                UpdateView(node, bStatus);
            }
        }
        #endregion

        #region UpdateProgress Invoke
        private delegate void UpdateProgress(int i);

        /// <summary>
        /// The percent uses integer division, so with 3 nodes i=1 gives 33 and i=3 gives 100. On
        /// the last node it counts checked rows whose text and colour agree, shows the totals and
        /// enables Close. bformLocked stays true and Send Profile stays disabled.
        /// </summary>
        private void UpdateProgress_Invoke(int i)
        {
            if (this.InvokeRequired)
            {
                UpdateProgress callBack = new UpdateProgress(UpdateProgress_Invoke);
                this.Invoke(callBack, i);
            }
            else
            {
                progressBar1.Value = Convert.ToInt32(i * 100 / m_lstNodeChecked.Count);

                if (i == m_lstNodeChecked.Count)  // Means the Process is over.
                {
                    int iSuccess = 0;
                    int iFailure = 0;
                    foreach (ListViewItem myLvi in this.lstviewFactoryDefaultDevices.Items)
                    {
                        if (myLvi.Checked == true)
                        {
                            if (myLvi.SubItems[2].Text == "Success" && myLvi.BackColor == Color.LightGreen)
                                iSuccess++;

                            else if (myLvi.SubItems[2].Text == "Failed" && myLvi.BackColor == Color.Red)
                                iFailure++;
                        }
                    }
                    MessageBox.Show(PopupMessages.PROFILE_SENDING_COMPLETED +  "\n" + PopupMessages.SUCCESSFULLY_SENT + ": " + iSuccess
                                           + "\n" + PopupMessages.FAILED_TO_SEND + ": " + iFailure
                                        , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.btnClose.Enabled = true;
                }
            }
        }
        #endregion

        #region Control Method

        /// <summary>
        /// Enables Send Profile while any row is checked, and keeps the select-all box in step. For
        /// example, unchecking one of five rows clears the box without unchecking the other four,
        /// because isChecked is false during the update.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.lstviewFactoryDefaultDevices.CheckedItems.Count > 0)
                btnSendProfile.Enabled = true;
            else
                btnSendProfile.Enabled = false;
            isChecked = false;
            if (this.lstviewFactoryDefaultDevices.CheckedItems.Count == this.lstviewFactoryDefaultDevices.Items.Count)

                this.chkbxSelectAll.Checked = true;
            else
                this.chkbxSelectAll.Checked = false;
            isChecked = true;
        }

        /// <summary>
        /// Only user-initiated closes are cancelled, and only while Close is disabled during a
        /// send; closes for other reasons still go through.
        /// </summary>
        private void ProgressStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = !btnClose.Enabled;
            }
        }

        /// <summary>
        /// Sends the selected profile to the checked rows, in list order. The form stays locked,
        /// with Close disabled, until UpdateProgress_Invoke reports the last device; a cancelled
        /// password prompt unlocks it again without sending.
        /// </summary>
        private void btnSendProfile_Click(object sender, EventArgs e)
        {
            m_lstNodeChecked = new List<Entity>();
            foreach (ListViewItem myLvi in this.lstviewFactoryDefaultDevices.CheckedItems)
            {
                m_lstNodeChecked.Add(myLvi.Tag as Entity);
            }
            // Nothing checked means no lock and no send.
            if (m_lstNodeChecked.Count == 0)
                return;

            bformLocked = true;
            btnSendProfile.Enabled = false;
            chkbxSelectAll.Enabled = false;
            btnClose.Enabled = false;
            progressBar1.Value = 0;
            // Cleared here so a cancel from an earlier attempt cannot abort this send.
            bIsPasswordCancelled = false;

            Send();

            // Send returns early only when the password is cancelled; in every other case the
            // worker is already running, so the lock stays on.
            if (bIsPasswordCancelled)
            {
                bformLocked = false;
                btnSendProfile.Enabled = true;
                chkbxSelectAll.Enabled = true;
                btnClose.Enabled = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Selection Logic

        /// <summary>
        /// Checking or unchecking each row raises ItemChecked for that row, which re-syncs this
        /// box. That handler lowers isChecked around its write, so the change does not loop back
        /// here.
        /// </summary>
        private void chkbxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (isChecked)
            {
                if (this.chkbxSelectAll.Checked)
                {
                    foreach (var item in this.lstviewFactoryDefaultDevices.Items)
                    {
                        ListViewItem myLvi = (ListViewItem)item;
                        myLvi.Checked = true;
                    }

                }
                else if (!this.chkbxSelectAll.Checked)
                {
                    foreach (var item in this.lstviewFactoryDefaultDevices.Items)
                    {
                        ListViewItem myLvi = (ListViewItem)item;
                        myLvi.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// ItemCheck fires before the change takes effect. Restoring the current value freezes the
        /// checks during a send, so the checked rows stay aligned with m_lstNodeChecked.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (bformLocked)
                e.NewValue = e.CurrentValue;
        }

        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            try
            {
                // The list has three columns, so this fixes the width of every column by restoring
                // its current width and cancelling the drag.
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2 || e.ColumnIndex == 3)
                {
                    e.NewWidth = this.lstviewFactoryDefaultDevices.Columns[e.ColumnIndex].Width;
                    e.Cancel = true;
                }
            }
            catch { }
        }

        private void listView1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selecting a row toggles its check box. While locked, the selection is cleared and the
        /// toggle is undone by listView1_ItemCheck.
        /// </summary>
        private void lstviewFactoryDefaultDevices_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (bformLocked == true)
                e.Item.Selected = false;
            if (e.IsSelected == true)
            {
                if (e.Item.Checked == true)
                {
                    e.Item.Checked = false;
                }
                else
                {
                    e.Item.Checked = true;
                }
            }
        }
        #endregion
        #endregion
    }
}
