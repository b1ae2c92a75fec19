using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Honeywell.WirelessTool.PreCommView.GUI
{
    using System.Threading;
    using ToolFramework;
    using Honeywell.WirelessTool.PreCommView.Managers;
    using Honeywell.WirelessTool.WirelessInterfaces;

    public class NodeListViewer : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripNode = new System.Windows.Forms.ToolStrip();
            this.btnFindNode = new System.Windows.Forms.ToolStripButton();
            this.lstNodes = new System.Windows.Forms.ListView();
            this.colSLCAddress = new System.Windows.Forms.ColumnHeader();
            this.colNodeType = new System.Windows.Forms.ColumnHeader();
            this.colSerialNumber = new System.Windows.Forms.ColumnHeader();
            this.colNodeState = new System.Windows.Forms.ColumnHeader();
            this.colorLegend = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolOutOfRange = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripNode.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripNode
            // 
            this.toolStripNode.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFindNode,
            this.colorLegend,
            this.toolStripTextBox1,            
            this.toolOutOfRange,
            this.toolStripTextBox2});
                                                         
            this.toolStripNode.Location = new System.Drawing.Point(0, 0);
            this.toolStripNode.Name = "toolStripNode";
            this.toolStripNode.Size = new System.Drawing.Size(339, 25);
            this.toolStripNode.TabIndex = 0;
            this.toolStripNode.Text = "toolStrip1";
            // 
            // btnFindNode
            // 
            this.btnFindNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFindNode.Image = (System.Drawing.Image)ControlStrings.Find1;
            this.btnFindNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFindNode.Name = "btnFindNode";
            this.btnFindNode.Size = new System.Drawing.Size(23, 22);
            this.btnFindNode.Text = "Find Node(s)";
            this.btnFindNode.ToolTipText = "Search for available wireless devices.";
            this.btnFindNode.Click += new System.EventHandler(this.btnFindNode_Click);
            // 
            // lstNodes
            // 
            this.lstNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colSLCAddress,
                this.colNodeType,
                this.colSerialNumber,
                this.colNodeState});
            this.lstNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstNodes.FullRowSelect = true;
            this.lstNodes.Location = new System.Drawing.Point(0, 25);
            this.lstNodes.MultiSelect=false;
            this.lstNodes.Name = "lstNodes";
            this.lstNodes.ShowItemToolTips = true;
            this.lstNodes.Size = new System.Drawing.Size(339, 265);
            this.lstNodes.TabIndex = 2;
            this.lstNodes.UseCompatibleStateImageBehavior = false;
            this.lstNodes.View = System.Windows.Forms.View.Details;
            this.lstNodes.Resize += new System.EventHandler(this.lstNodes_Resize);
            this.lstNodes.SelectedIndexChanged += new System.EventHandler(this.NodeList_SelectedIndexChanged);
            this.lstNodes.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.lstNodes_ColumnWidthChanging);
            this.lstNodes.Click += new System.EventHandler(this.NodeList_Click);
            // 
            // colSLCAddress
            // 
            this.colSLCAddress.Text = "SLC Address";
            this.colSLCAddress.Width = 80;
            // 
            // colNodeType
            // 
            this.colNodeType.Text = "Device Type";
            this.colNodeType.Width = 80;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.Text = "Serial Number";
            this.colSerialNumber.Width = 80;
            // 
            // colNodeState
            // 
            this.colNodeState.Text = "Device State";
            this.colNodeState.Width = 90;
            // 
            //colorLegend
            this.colorLegend.Name = "colorLegend";
            this.colorLegend.Size = new System.Drawing.Size(61, 22);
            this.colorLegend.Text = "In Range - ";

            // 
            //toolStripTextBox1
            this.toolStripTextBox1.BackColor = Color.FromArgb(0, 192, 0);
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(25, 25);
            // 
            //toolOutOfRange
            this.toolOutOfRange.Name = "toolOutOfRange";
            this.toolOutOfRange.Size = new System.Drawing.Size(82, 22);
            this.toolOutOfRange.Text = "Out of Range - ";

            // 
            //toolStripTextBox2
            this.toolStripTextBox2.BackColor = System.Drawing.Color.Red;
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            this.toolStripTextBox2.Size = new System.Drawing.Size(25, 25);
            // 
            // NodeListViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstNodes);
            this.Controls.Add(this.toolStripNode);
            this.Name = "NodeListViewer";
            this.Size = new System.Drawing.Size(339, 290);
           
            this.toolStripNode.ResumeLayout(false);
            this.toolStripNode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripNode;
        private System.Windows.Forms.ListView lstNodes;
        private System.Windows.Forms.ColumnHeader colSerialNumber;
        private System.Windows.Forms.ColumnHeader colNodeType;
        private System.Windows.Forms.ColumnHeader colNodeState;
        private System.Windows.Forms.ToolStripButton btnFindNode;
        private System.Windows.Forms.ColumnHeader colSLCAddress;
        private System.Windows.Forms.ToolStripLabel colorLegend;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripLabel toolOutOfRange;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox2;

        #region Member Variables

        public event NodeListViewer.NodeEventHandler NodeSelected;
        Managers.NodeManager m_objNodeManager = null;
        private System.Windows.Forms.ListViewItem m_objLastSelectedItem = null;

        /// <summary>
        /// Getter for the node list view control
        /// </summary>
        public System.Windows.Forms.ListView NodeListItems
        {
            get
            {
                return lstNodes;
            }
        }

        /// <summary>
        /// To list the node checked by the user
        /// </summary>
        private List<ToolFramework.Entity> lstnodechecked = new List<ToolFramework.Entity>(); 
        /// <summary>
        /// Getter for NodeListChecked
        /// </summary>
        /// <returns>List of Entities of nodes checked by user</returns>
        public List<ToolFramework.Entity> NodeListChecked
        {
            get
            {
                string strMethodName = "NodeListChecked";                
                ListView.CheckedListViewItemCollection _checkedListView = new ListView.CheckedListViewItemCollection(this.lstNodes);
                lstnodechecked.Clear();

                if (lstNodes.CheckedItems.Count > 0)
                {
                    _checkedListView = lstNodes.CheckedItems;
                    ToolFramework.Entity tempNodeEntity;
                    foreach (ListViewItem itemList in _checkedListView)
                    {
                        try
                        {
                            tempNodeEntity = null;
                            tempNodeEntity = itemList.Tag as ToolFramework.Entity;
                            if (tempNodeEntity != null)
                            {
                                lstnodechecked.Add(tempNodeEntity);
                            }
                        }
                        catch (Exception ex)
                        {
                            PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.Information, string.Empty);
                            
                        }

                    }
                }
                return lstnodechecked; 
            }
       }

        /// <summary>
        /// Getter for NodeList
        /// </summary>
        /// <returns>List of entities</returns>
        public List<ToolFramework.Entity> NodeList
        {
            get
            {
                List<ToolFramework.Entity> entList = new List<Entity>();
                ToolFramework.Entity tempEnt;
                string state;
                foreach (ListViewItem item in lstNodes.Items)
                {
                    tempEnt = item.Tag as ToolFramework.Entity;
                    state = tempEnt.GetPropertyValue("NodeState");

                    if ((state != null) && (state == Convert.ToInt32(NodeState.FactoryFresh).ToString()))
                    {
                        entList.Add(tempEnt);
                    }
                }
                return entList;
            }
        }

        string strFileName = "NodeListViewer.cs";
        string strNodeStateunknown = "0";
        private System.Windows.Forms.ImageList imglstDevices = null;
        public  static System.Timers.Timer timerSCan = new System.Timers.Timer();

        bool bMessageClicked = false;
        public static bool bExitFlag = false;
        #endregion

        #region Constructor
        public NodeListViewer()
        {
            InitializeComponent();

             timerSCan = new System.Timers.Timer();

            /* Add event handler for the timerSCan. */
             timerSCan.Elapsed+=new System.Timers.ElapsedEventHandler(timerSCan_Tick);

            // Set the Interval to 3 minutes.
             timerSCan.Interval = 180000;
        }

        public void NodeListViewer_eventNodeManagerErrorHandler()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    eventNodeManagerErrorCallBack callback = new eventNodeManagerErrorCallBack(NodeListViewer_eventNodeManagerErrorHandler);
                    this.Invoke(callback);
                }
                else
                {
                    foreach (ListViewItem item in this.lstNodes.Items)
                    {
                        item.BackColor = System.Drawing.Color.Red;
                    }

                    if (!timerSCan.Enabled)
                    {
                        timerSCan.Enabled = true;
                        timerSCan.Start();
                    }
                    else
                    {
                        timerSCan.Start();
                    }

                }
            }
            catch (Exception ex1)
            { }
        }

        /// <summary>
        /// This method will initialize the node listview control by passing the nodemanager instance.
        /// </summary>
        /// <param name="mgr">Node Manager instance.</param>
        public void Initialize(Managers.NodeManager mgr)
        {
            if (mgr != null)
            {
                this.m_objNodeManager = mgr;
            }

            imglstDevices = new ImageList();           
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/NAImages/LRT.gif"));
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/NAImages/Detector.gif"));
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/NAImages/MCP.gif"));
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/NAImages/Sounder.gif"));
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/LoopDevice.bmp"));
            imglstDevices.Images.Add(System.Drawing.Image.FromFile("Images/NAImages/LCD_UI.jpg"));
            this.lstNodes.View = View.Details;
           

            /* add the image list to small icon*/
            this.lstNodes.SmallImageList = imglstDevices;

           

        }

        #endregion



        #region Events
        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            string method = "mnuSelectAll_Click";
            try
            {                
                foreach (ListViewItem item in lstNodes.Items)
                {
                    item.Checked = true;
                }

            }
            catch (Exception ex)
            {
               PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, method, ex.Message, enmExceptionType.Information, string.Empty);
            }
        }
        #endregion
      
        #region "Find wireless devices button click method"
        /// <summary>
        /// Find the wireless devices
        /// </summary>
        /// <param name="sender">button sender object.</param> 
        /// <param name="e">Event parameter</param> 
        private void btnFindNode_Click(object sender, EventArgs e)
        {
            FindNodes();
        }
        #endregion
        /// <summary>
        /// This method rescans the wireless devices 
        /// after the specified time interval.
        /// </summary>
        /// <param name="sender">timerSCan Tick Event sender object.</param> 
        /// <param name="e">timerSCan Tick Event parameter</param> 
        private void timerSCan_Tick(object sender, EventArgs e)
        {
            try
            {
                 timerSCan.Enabled = false;

                if (!bExitFlag)
                    FindNodes();
            }
            catch (Exception ex1)
            { }                       
        }

        public void FindNodes()
        {
            string msgboxcaption = ControlStrings.FINDWIRELESSDEVICES;
            ToolFramework.Entity selectednode = null;
            string methodName = "btnFindNode_Click";
            try
            {
                if (m_objNodeManager != null)
                {
                    ScanWirelessDevices(msgboxcaption, selectednode);
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, methodName, ex.Message, enmExceptionType.Information, string.Empty);
            }
            finally
            {
                bExitFlag = false;
            }
        }
      
        /// <summary>
        /// This method clears the existing list of nodes and scanned for available 
        /// wireless nodes.
        /// </summary>
        /// <param name="msgboxcaption">Form caption</param>
        /// <param name="selectednode">selected node entity.</param>
        /// <returns>true/false</returns>
        ///  
        delegate bool Scan_CallBack(string msgboxcaption, ToolFramework.Entity selectednode);
        private void chnageColorForDevice()
        {
            if (this.InvokeRequired)
            {
                UpdateList_CallBack callback = new UpdateList_CallBack(chnageColorForDevice);
                this.Invoke(callback);
            }
            else
            {
                 try
                    {
                        if (this.lstNodes.Items.Count > 0)
                        {
                            ListViewItem _listViewItem;

                            if (NodeManager.lstWirelessNodeForScan!= null)
                            {
                                foreach (object _item in this.lstNodes.Items)
                                {
                                    _listViewItem = (ListViewItem)_item;
                                    int count = 0;
                                    for (int i = 0; i < NodeManager.lstWirelessNodeForScan.Count; i++)
                                    {
                                        string strserialNo = PreCommPlugin.GetDisplaySerialNumber(NodeManager.lstWirelessNodeForScan[i].SerialNo);
                                        strserialNo=strserialNo.PadLeft(12,'0');
                                        if (_listViewItem.SubItems[2].Text.Contains(strserialNo))
                                        {
                                            count= count+1;
                                             _listViewItem.BackColor = System.Drawing.Color.LightGreen;
                                              break;
                                        }
                                      
                                   }

                                  if (count == 0)
                                                _listViewItem.BackColor = System.Drawing.Color.Red;
                               }
                            }
                            else
                            {
                                 foreach (object _item in this.lstNodes.Items)
                                 {
                                     _listViewItem = (ListViewItem)_item;
                                     _listViewItem.BackColor = System.Drawing.Color.Green;
                                 }
                            }
                           
                       }
                    }
                 catch { }
            }
        }

        public bool ScanWirelessDevices(string msgboxcaption,ToolFramework.Entity selectednode)
        {
            bool status = false;
            if (this.InvokeRequired)
            {
                Scan_CallBack callback = new Scan_CallBack(ScanWirelessDevices);
                this.Invoke(callback, new object[] { msgboxcaption, selectednode });
            }
            else
            {
                try
                {            
                    if (lstNodes.Items.Count > 0)
                    {
                        DialogResult result =MessageBox.Show(this, PopupMessages.S_CLEARSCANNEDDEVICE, msgboxcaption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (result == DialogResult.Yes)
                        {
                            if ( NodeManager.lstWirelessNodeForScan ==null && lstNodes.Items != null &&
                                    lstNodes.Items.Count > 0)
                            {
                                lstNodes.Items.Clear();
                            }
                            bExitFlag = true;
                            m_objNodeManager.m_NodeListViewer = this;
                            status = m_objNodeManager.ScanNode();
                            if (status)
                            {
                                chnageColorForDevice();    
                                if (!timerSCan.Enabled)
                                {
                                    timerSCan.Enabled = true;
                                    timerSCan.Start();
                                }
                                else
                                {
                                    timerSCan.Start();
                                }
                            }
                         }

                        else
                        {
                            bExitFlag = false;
                            if (!timerSCan.Enabled)
                            {
                                timerSCan.Enabled = true;
                                timerSCan.Start();
                            }
                            else
                            {
                                timerSCan.Start();
                            }

                        }
                    }
                  else 
                    {
                        bExitFlag = true;
                        m_objNodeManager.m_NodeListViewer = this;
                        status = m_objNodeManager.ScanNode();
                         if (status)
                         {
                                chnageColorForDevice();
                                if (!timerSCan.Enabled)
                                {
                                    timerSCan.Enabled = true;
                                    timerSCan.Start();
                                }
                                else
                                {
                                    timerSCan.Start();
                                }
                         }
                    }
                }
                catch { }
                
                bExitFlag = false;

            }
            return status;
        }
        /// <summary>
        /// Add node based on the type to the list.
        /// </summary>
        /// <param name="node">Node which needs to added to list,</param>
        /// <returns>true/false</returns>
        public bool AddNode(ToolFramework.Entity node)
        {
            bool status = false;
            string strMethodName = "AddNode";
            try
            {
                                
                        if (NodeManager.lstWirelessNodeForScan != null)
                        {
                            string serialnumber = node.GetPropertyValue("SerialNumber");

                            int count = 0;
                            foreach (WirelessNode hg in NodeManager.lstWirelessNodeForScan)
                            {
                                if (hg.SerialNo.Equals(serialnumber))
                                {
                                    count++;
                                }
                            }
                            if (count == 0)
                                AddListViewItem(node);
                        }
                        else
                            {
                                AddListViewItem(node);  
                            }
                status = true;
            }
            catch (Exception ex)
            {
                status = false;
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.Information, string.Empty);
            }
            return status;
        }
        delegate void AddList_CallBack(ToolFramework.Entity node);
        /// <summary>
        /// Adds list view item to listview control.
        /// </summary>
        /// <param name="node"></param>
        private void AddListViewItem(ToolFramework.Entity node)
        {
            if (this.InvokeRequired)
            {
                AddList_CallBack callback = new AddList_CallBack(AddListViewItem);
                this.Invoke(callback, new object[] { node });
            }
            else
            {
                string serialnumber = node.GetPropertyValue("SerialNumber");
                serialnumber = PreCommPlugin.GetDisplaySerialNumber(serialnumber);
                serialnumber=serialnumber.PadLeft(12, '0');

                foreach (object _item in this.lstNodes.Items)
                {
                    ListViewItem itemm = (ListViewItem)_item;
                    if (itemm.SubItems[2].Text.Contains(serialnumber))
                        return;
                }

                string strMethodName = "AddListViewItem";
                string serial = string.Empty;
                try
                {
                    ListViewItem viewItem = new ListViewItem();
                    string propVal = string.Empty;
                    Honeywell.WirelessTool.WirelessInterfaces.NodeType nodeType = NodeType.Null;
                    Honeywell.WirelessTool.WirelessInterfaces.NodeState nodeState = NodeState.NotSet;

                    propVal = node.GetPropertyValue("SLCAddress");
                    if (propVal != null) 
                    {
                        viewItem.Text = propVal; // SLC Address
                    }
                    
                    // avoid showing "unknown" node.
                    string strDeviceState = node.GetPropertyValue("NodeState");

                    if (strDeviceState != null && strDeviceState.Equals(strNodeStateunknown))
                        return;
                    

                    propVal = node.GetPropertyValue("NodeType");
                    if (propVal != null)
                    {
                        nodeType = (Honeywell.WirelessTool.WirelessInterfaces.NodeType)System.Enum.Parse(typeof(Honeywell.WirelessTool.WirelessInterfaces.NodeType), propVal);

                        // avoid Gateway to be shown in the list
                        if (nodeType == NodeType.Gateway)
                            return;

                        if (nodeType == NodeType.LoopRangeTester)
                        {
                            viewItem.ImageIndex = 0;
                        }
                        else if (nodeType == NodeType.Detector || nodeType == NodeType.MultiDetector)
                        {
                            viewItem.ImageIndex = 1;
                        }
                        else if (nodeType == NodeType.Unit)
                        {
                            viewItem.ImageIndex = 2;
                        }
                        else if (nodeType == NodeType.Sounder || nodeType == NodeType.SounderBeacon || nodeType == NodeType.PulseSounder )
                        {
                            viewItem.ImageIndex = 3;
                        }
                        else if (nodeType == NodeType.LCDUI)
                        {
                            viewItem.ImageIndex = 5;

                        }
                        else
                        {                            
                                viewItem.ImageIndex = 4;
                        }
                        viewItem.SubItems.Add(PreCommPlugin.PlugInInstance.GetNodeTypeString(nodeType)); // Device Type
                    }

                    propVal = node.GetPropertyValue("SerialNumber");
                    if (propVal != null)
                    {
                        string strserialNo = PreCommPlugin.GetDisplaySerialNumber(propVal);
                        serial = strserialNo;
                        viewItem.SubItems.Add(strserialNo.PadLeft(12, '0')); // Serial Number
                    }

                    propVal = node.GetPropertyValue("NodeState");
                    if (propVal != null)
                    {
                        nodeState = (Honeywell.WirelessTool.WirelessInterfaces.NodeState)System.Enum.Parse(typeof(Honeywell.WirelessTool.WirelessInterfaces.NodeState), propVal);
                        viewItem.SubItems.Add(PreCommPlugin.PlugInInstance.GetNodeStateString(nodeState)); // Device State
                    }

                    viewItem.Tag = node;

                    // If serial number is present then only add the node to listview
                    int iSerial = 0;
                    try
                    {
                        iSerial = Convert.ToInt32(serial);
                    }
                    catch
                    {
                    }
                    if (iSerial > 0)
                        this.lstNodes.Items.Add(viewItem);
                    
                    viewItem.Selected = true;
                    this.lstNodes.EnsureVisible(viewItem.Index);
                }
                catch (Exception ex)
                {
                    PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.Information, string.Empty);
                }
            }
        }

        public delegate void NodeEventHandler(object sender, NodeEventArgs e);
        public class NodeEventArgs : EventArgs
        {
            private bool m_result = false;
            private ToolFramework.Entity m_objNode = null;
            public bool Result
            {
                get
                {
                    return m_result;
                }
                set
                {
                    m_result = value;
                }
            }

            public ToolFramework.Entity Node
            {
                get
                {
                    return m_objNode;
                }
            }

            public string NodeName
            {
                get
                {
                    if (m_objNode != null)
                        return m_objNode.Name;
                    return string.Empty;
                }
            }

            public NodeEventArgs()
            {
                ;
            }

            public NodeEventArgs(ToolFramework.Entity node)
            {
                m_objNode = node;
            }
        }

        private void NodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolGlobals.enumNavigatedFromWhichConfigButtonClick = NavigatedFromWhichConfigButtonClick.NODE_PAGE;
            bool changeEvent = false;
            string methodName = "NodeList_SelectedIndexChanged";
            ToolFramework.Entity tempNodeEntity = null;
            try
            {
                if (m_objLastSelectedItem != null)
                {
                    changeEvent = true;
                }
                if (lstNodes.SelectedItems.Count > 0)
                {
                    changeEvent = true;
                    tempNodeEntity = lstNodes.SelectedItems[0].Tag as ToolFramework.Entity;
                    m_objLastSelectedItem =lstNodes.SelectedItems[0];
                }
                else
                {
                    m_objLastSelectedItem = null;
                }

                if (lstNodes.SelectedItems.Count > 0)
                {
                    if (changeEvent && NodeSelected != null)
                    {
                        NodeListViewer.NodeEventArgs eArgs = new NodeEventArgs(tempNodeEntity);
                        NodeSelected(this, eArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, methodName, ex.Message, enmExceptionType.Information, string.Empty);
            }
        }

        private void NodeList_Click(object sender, EventArgs e)
        {
            ToolFramework.Entity tempNodeEntity = null;
            string methodName = "NodeList_Click";
            try
            {
                if (lstNodes.SelectedItems.Count > 0)
                {
                    tempNodeEntity = lstNodes.SelectedItems[0].Tag as ToolFramework.Entity;
                    if (NodeSelected != null)
                    {
                        NodeListViewer.NodeEventArgs eArgs = new NodeEventArgs(tempNodeEntity);
                        NodeSelected(this, eArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, methodName, ex.Message, enmExceptionType.Information, string.Empty);
            }
        }

        public void UpdateNodeAfterReset()
        {
            if (m_objLastSelectedItem != null)
            {
                if (m_objLastSelectedItem.SubItems != null)
                {
                    m_objLastSelectedItem.SubItems.RemoveAt(3);
                    m_objLastSelectedItem.SubItems.Add(ControlStrings.FACTORYFRESH);
                }
            }
        }

        public void UpdateNodeStatus(ToolFramework.Entity node)
        {
            ToolFramework.Entity tempEntity;
            foreach (ListViewItem temp in lstNodes.Items)
            {
                tempEntity = temp.Tag as ToolFramework.Entity;
                if (tempEntity.GetPropertyValue("SerialNumber") == node.GetPropertyValue("SerialNumber"))
                {
                    if(tempEntity.GetPropertyValue("NodeType") == node.GetPropertyValue("NodeType"))
                    {
                        temp.SubItems.RemoveAt(3);
                        temp.SubItems.Add(ControlStrings.PRECOMMISSION);
                        this.lstNodes.Update();
                        UpdateNodeInformation(tempEntity, node);
                        break;
                    }
                }
            }
        }

        private bool UpdateNodeInformation(ToolFramework.Entity node, ToolFramework.Entity currentProfile)
        {
            string region = string.Empty;
            string networkID = string.Empty;
            string country = string.Empty;
            string frequencyBand = string.Empty;
            string securityKey = string.Empty;
            string panelType = string.Empty;
            string profileSet = "true";

            region = currentProfile.GetPropertyValue("Region");
            if (region != null)
            {
                node.SetPropertyValue("Region", region);
            }

            networkID = currentProfile.GetPropertyValue("NetworkID");
            if (networkID != null)
            {
                node.SetPropertyValue("NetworkID", networkID);
            }

            country = currentProfile.GetPropertyValue("Country");
            if (country != null)
            {
                node.SetPropertyValue("Country", country);
            }

            frequencyBand = currentProfile.GetPropertyValue("FrequencyBand");
            if (frequencyBand != null)
            {
                node.SetPropertyValue("FrequencyBand", frequencyBand);
            }

            securityKey = currentProfile.GetPropertyValue("SecurityKey");
            if (securityKey != null)
            {
                node.SetPropertyValue("SecurityKey", securityKey);
            }

            panelType = currentProfile.GetPropertyValue("PanelType");
            if (panelType != null)
            {
                node.SetPropertyValue("PanelType", panelType);
            }

            node.SetPropertyValue("ProfileSet", profileSet);
            node.SetPropertyValue("NodeState", NodeState.PreConfigurableState.ToString());
            node.SetPropertyValue("MeshNetworkType", currentProfile.GetPropertyValue("MeshNetworkType"));
            node.SetPropertyValue("FirePanelBrand", currentProfile.GetPropertyValue("FirePanelBrand"));
            node.SetPropertyValue("DateTimeSettingsDate", currentProfile.GetPropertyValue("DateTimeSettingsDate"));
            node.SetPropertyValue("DateTimeSettingsHour", currentProfile.GetPropertyValue("DateTimeSettingsHour"));
            node.SetPropertyValue("DateTimeSettingsMinutes", currentProfile.GetPropertyValue("DateTimeSettingsMinutes"));
            node.SetPropertyValue("DateTimeSettingsMonth", currentProfile.GetPropertyValue("DateTimeSettingsMonth"));
            node.SetPropertyValue("DateTimeSettingsSeconds", currentProfile.GetPropertyValue("DateTimeSettingsSeconds"));
            node.SetPropertyValue("DateTimeSettingsYear", currentProfile.GetPropertyValue("DateTimeSettingsYear"));
            node.SetPropertyValue("DayLightSavingsEnable", currentProfile.GetPropertyValue("DayLightSavingsEnable"));
            node.SetPropertyValue("DayLightSavingsEndMonth", currentProfile.GetPropertyValue("DayLightSavingsEndMonth"));
            node.SetPropertyValue("DayLightSavingsEndWeek", currentProfile.GetPropertyValue("DayLightSavingsEndWeek"));
            node.SetPropertyValue("DayLightSavingsStartMonth", currentProfile.GetPropertyValue("DayLightSavingsStartMonth"));
            node.SetPropertyValue("DayLightSavingsStartWeek", currentProfile.GetPropertyValue("DayLightSavingsStartWeek"));
            return true;
        }

        private void lstNodes_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            
        }

        private void lstNodes_Resize(object sender, EventArgs e)
        {
            try
            {
                lstNodes.Columns[2].Width = -2;
            }
            catch
            { 
            }
        }

        delegate void eventNodeManagerErrorCallBack();
        delegate void UpdateList_CallBack();
        
    }
}
