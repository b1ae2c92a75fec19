using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;
namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Implements the Connect Node GUI.
    /// </summary>
    
        public class ConnectNode : System.Windows.Forms.Form
        {
            #region - Data declaration -

            public Honeywell.WirelessTool.WirelessInterfaces.ICommManager m_objCommMgr;

            private System.ComponentModel.IContainer components = null;

            private string strErrorMsg = PopupMessages.DEVICE_DIAGNOSTICS_APPLICABLE_PRE_ALLOCATED;
            private string strWarningMsg = ControlStrings.MESH_WIRELESS;

            public DiagnosticPlugin m_objPlugin;
            private Honeywell.WirelessTool.WirelessInterfaces.WirelessNode m_objSelectedNode;
            private System.Windows.Forms.ListView ListNodes;
            private System.Windows.Forms.ColumnHeader colSerialNo;
            private System.Windows.Forms.ColumnHeader colType;
            private System.Windows.Forms.ColumnHeader colState;
            private System.Windows.Forms.Button btnConnect;
            private System.Windows.Forms.Button buttonClose;
            private System.Windows.Forms.ColumnHeader colSLCAddress;

            public Honeywell.WirelessTool.WirelessInterfaces.WirelessNode SelectedNode
            { get { return m_objSelectedNode; } }

            private System.Windows.Forms.ImageList imglstDevices = null; 
            #endregion - Data Declaration -
            public ConnectNode()
            {
                InitializeComponent(); 
                 imglstDevices = new System.Windows.Forms.ImageList();
                 imglstDevices.Images.Add(Image.FromFile(@"Images/NAImages/LRT.gif"));//gateway
                 imglstDevices.Images.Add(Image.FromFile(@"Images/NAImages/Detector.gif"));//base node
                 imglstDevices.Images.Add(Image.FromFile(@"Images/NAImages/MCP.gif"));//mcp
                 imglstDevices.Images.Add(Image.FromFile(@"Images/NAImages/Sounder.gif"));//sounder
                 imglstDevices.Images.Add(Image.FromFile(@"Images/LoopDevice.bmp"));//default
                 imglstDevices.Images.Add(Image.FromFile(@"Images/NAImages/LCD_UI.jpg"));//UI

                 ListNodes.View = View.Details;
                 ListNodes.SmallImageList = imglstDevices; 
            }

            #region - Methods -

            public void Populate(List<Honeywell.WirelessTool.WirelessInterfaces.WirelessNode> lstNodes)
            {
                if (lstNodes != null)
                {
                    ListViewItem objListItem = null, item1 = null;

                    foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessNode objTempNode in lstNodes)
                    {
                        if (objTempNode.State == WirelessInterfaces.NodeState.Unknown)
                        {
                            continue;
                        }

                        objListItem = new ListViewItem(objTempNode.iSLCAddress.ToString());

                        objListItem.SubItems.Add(DiagnosticPlugin.FormatSerialNumber(objTempNode.SerialNo));
                        if (objTempNode.Type == WirelessInterfaces.NodeType.Gateway)
                        {
                            objListItem.ImageIndex = 0;
                        }
                        else if (objTempNode.Type == WirelessInterfaces.NodeType.Device || objTempNode.Type == WirelessInterfaces.NodeType.SmokeDevice)
                        {
                            objListItem.ImageIndex = 1;
                        }
                        else if (objTempNode.Type == WirelessInterfaces.NodeType.SiteServicePoint)
                        {
                            objListItem.ImageIndex = 2;
                        }
                        else if (objTempNode.Type == WirelessInterfaces.NodeType.IP || objTempNode.Type == WirelessInterfaces.NodeType.VisualDevice || objTempNode.Type == WirelessInterfaces.NodeType.IntelligentSounder)
                        {
                            objListItem.ImageIndex = 3;
                        }
                        else if (objTempNode.Type == WirelessInterfaces.NodeType.HandHeld)
                        {
                            objListItem.ImageIndex = 5;
                        }
                        else
                        {
                            objListItem.ImageIndex = 4;
                        }
                        objListItem.Tag = objTempNode;
                        objListItem.SubItems.Add(m_objPlugin.GetNodeTypeString(objTempNode.Type));
                        objListItem.SubItems.Add(GetNodeStateString(objTempNode.State));

                        if (objTempNode.Type == WirelessInterfaces.NodeType.Gateway)
                        {
                            objListItem.Group = ListNodes.Groups[0];
                        }
                        else
                        {
                            objListItem.Group = ListNodes.Groups[1];
                        }
                        ListNodes.Items.Add(objListItem);

                        if (objTempNode.Type == WirelessInterfaces.NodeType.Gateway)
                        {
                            item1 = (ListViewItem)objListItem.Clone();
                            item1.Group = ListNodes.Groups[1];
                            ListNodes.Items.Add(item1);
                        }
                    }
                    ListNodes_SelectedIndexChanged(this, null);
                }
            }

            private string GetNodeStateString(Honeywell.WirelessTool.WirelessInterfaces.NodeState nodeState)
            {
                string strNetStatus = string.Empty;

                switch (nodeState)
                {
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.FactoryFresh:
                        strNetStatus = ControlStrings.FACTORY_FRESH;

                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.PreAllocated:
                        strNetStatus = ControlStrings.PRE_ALLOCATION;
                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.Unknown:
                        strNetStatus = ControlStrings.UNKNOWN; ;
                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.Commissioning:
                        strNetStatus = ControlStrings.COMMISSIONING;
                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.Optimization:
                        strNetStatus = ControlStrings.MESH_OPTIMIZATION;
                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.Normal:
                        strNetStatus = ControlStrings.NORMAL;
                        break;
                    case Honeywell.WirelessTool.WirelessInterfaces.NodeState.DeviceRescue:
                        strNetStatus = ControlStrings.RESCUE;
                        break;

                }
                return strNetStatus;
            }

            #endregion  - Methods -

            #region - GUI Events -

            private void btnConnect_Click(object sender, System.EventArgs e)
            {
                if (ListNodes.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, PopupMessages.S_SELECT_GW_DEVICE, strWarningMsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DiagnosticsGlobal.objGatewayConnected=(Honeywell.WirelessTool.WirelessInterfaces.WirelessNode)ListNodes.SelectedItems[0].Tag;
                    ConnectToANode();
                }
            }
            /// <summary>
            /// Connects to a node after its been selected
            /// </summary>
            public void ConnectToANode()
            {
                Honeywell.WirelessTool.WirelessInterfaces.WirelessNode node = DiagnosticsGlobal.objGatewayConnected;

                if (node == null)
                {
                    return;
                }
                if (node.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.Gateway && ListNodes.SelectedItems[0].Group == ListNodes.Groups[0])
                {
                    bool bGWSelected = false;
                    if (node.State == Honeywell.WirelessTool.WirelessInterfaces.NodeState.PreAllocated)
                    {
                        if (MessageBox.Show(PopupMessages.START_COMM_QUESTION, PopupMessages.MESH_WIRELESS, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            DiagnosticPlugin.bIsPreAllocatedGatewaySelected = true;
                            DiagnosticPlugin.bIsCommGatewaySelected = false;
                        }
                        else
                        {
                            return;
                        }
                        bGWSelected = true;
                    }
                    else if (node.State == Honeywell.WirelessTool.WirelessInterfaces.NodeState.Commissioning)
                    {
                        DiagnosticPlugin.bIsCommGatewaySelected = true;
                        DiagnosticPlugin.bIsPreAllocatedGatewaySelected = false;

                        bGWSelected = true;
                    }
                    else if (node.State == WirelessInterfaces.NodeState.Normal)
                    {
                        DiagnosticPlugin.bIsPreAllocatedGatewaySelected = false;
                        DiagnosticPlugin.bIsCommGatewaySelected = false; 
                        bGWSelected = true;
                    }
                    else
                    {
                        if (!bGWSelected)
                            DiagnosticPlugin.bIsPreAllocatedGatewaySelected = false;
                    }
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }

                else if (node.Type != Honeywell.WirelessTool.WirelessInterfaces.NodeType.Unknown && node.Type != Honeywell.WirelessTool.WirelessInterfaces.NodeType.Unknown_Python
                    && node.Type != Honeywell.WirelessTool.WirelessInterfaces.NodeType.NonUniqueDeviceSearch)
                {
                    node = (Honeywell.WirelessTool.WirelessInterfaces.WirelessNode)ListNodes.SelectedItems[0].Tag;
                    if (node.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.PeerToPeerSlot)
                    {
                        MessageBox.Show(PopupMessages.INVALID_DEVICE_TYPE_SELECTED, strWarningMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    DeviceDiagnostic objDeviceDiagnosticOnLine = new DeviceDiagnostic(m_objCommMgr, node);

                    if (objDeviceDiagnosticOnLine.ShowDialog() == DialogResult.OK)
                    {
                        DeviceDiagnosticDisplay objDDD = new DeviceDiagnosticDisplay();
                        objDDD.dManager = objDeviceDiagnosticOnLine.m_DeviceDiagnocticManager;
                        objDDD.ShowDialog();
                    }
                }
                this.Refresh();
                this.Cursor = Cursors.Default;
            }

            /// <summary>
            /// Notifies the screen when a comm thread has completed
            /// </summary> 
            public void ThreadComplete(Honeywell.WirelessTool.WirelessInterfaces.ViewRequestEventArgs args)
            {
                if (args.Result != Honeywell.WirelessTool.WirelessInterfaces.EResult.Successful)
                {
                    if (args.Message != null && args.Message != string.Empty)
                    {
                        MessageBox.Show(args.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }

            
            #endregion - GUI Events -

            private void ListNodes_MouseDoubleClick(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    ListViewItem item;
                    item = ListNodes.GetItemAt(e.X, e.Y);
                    if (item != null)
                    {
                        item.Selected = true;
                        btnConnect_Click(sender, e);
                    }
                }
            }

            private void ListNodes_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (ListNodes.Items.Count > 0 && ListNodes.SelectedItems.Count > 0)
                {
                    btnConnect.Enabled = true;
                }
                else
                {
                    btnConnect.Enabled = false;
                }
            }

            private void buttonClose_Click(object sender, EventArgs e)
            {
                if (MessageBox.Show(PopupMessages.SCREEN_CLOSE_CONFIRMATION, PopupMessages.CONNECT_FORM_CLOSE_CONFIRMATION,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.Close();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            private void InitializeComponent()
            {
                System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Wireless Gateways", System.Windows.Forms.HorizontalAlignment.Left); 
                System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Wireless Gateways and Devices (Device Diagnostic)", System.Windows.Forms.HorizontalAlignment.Left); 
                this.ListNodes = new System.Windows.Forms.ListView();
                this.colSLCAddress = new System.Windows.Forms.ColumnHeader();
                this.colSerialNo = new System.Windows.Forms.ColumnHeader();
                this.colType = new System.Windows.Forms.ColumnHeader();
                this.colState = new System.Windows.Forms.ColumnHeader();
                this.btnConnect = new System.Windows.Forms.Button();
                this.buttonClose = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // ListNodes
                // 
                this.ListNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSLCAddress,
            this.colSerialNo,
            this.colType,
            this.colState});
                this.ListNodes.FullRowSelect = true;
                listViewGroup1.Header = "Wireless Gateways";
                listViewGroup1.Name = "grpGateway";
                listViewGroup2.Header = "Wireless Gateways and Devices (Device Diagnostic)";
                listViewGroup2.Name = "grpDevices";
                this.ListNodes.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
                this.ListNodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                this.ListNodes.HideSelection = false;
                this.ListNodes.Location = new System.Drawing.Point(12, 12);
                this.ListNodes.MultiSelect = false;
                this.ListNodes.Name = "ListNodes";
                this.ListNodes.Size = new System.Drawing.Size(511, 215);
                this.ListNodes.TabIndex = 2;
                this.ListNodes.UseCompatibleStateImageBehavior = false;
                this.ListNodes.View = System.Windows.Forms.View.Details;
                this.ListNodes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListNodes_MouseDoubleClick);
                this.ListNodes.SelectedIndexChanged += new System.EventHandler(this.ListNodes_SelectedIndexChanged);
                // 
                // colSLCAddress
                // 
                this.colSLCAddress.Text = "SLC Address";
                this.colSLCAddress.Width = 80;
                // 
                // colSerialNo
                // 
                this.colSerialNo.Text = "Serial Number";
                this.colSerialNo.Width = 175;
                // 
                // colType
                // 
                this.colType.Text = "Type";
                this.colType.Width = 101;
                // 
                // colState
                // 
                this.colState.Text = "State";
                this.colState.Width = 151;
                // 
                // btnConnect
                // 
                this.btnConnect.Location = new System.Drawing.Point(340, 233);
                this.btnConnect.Name = "btnConnect";
                this.btnConnect.Size = new System.Drawing.Size(75, 23);
                this.btnConnect.TabIndex = 0;
                this.btnConnect.Text = "C&onnect";
                this.btnConnect.UseVisualStyleBackColor = true;
                this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
                // 
                // buttonClose
                // 
                this.buttonClose.Location = new System.Drawing.Point(431, 233);
                this.buttonClose.Name = "buttonClose";
                this.buttonClose.Size = new System.Drawing.Size(65, 22);
                this.buttonClose.TabIndex = 3;
                this.buttonClose.Text = "C&lose";
                this.buttonClose.UseVisualStyleBackColor = true;
                this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
                // 
                // ConnectNode
                // 
                this.AcceptButton = this.btnConnect;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(535, 268);
                this.Controls.Add(this.buttonClose);
                this.Controls.Add(this.btnConnect);
                this.Controls.Add(this.ListNodes);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "ConnectNode";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "Connect to Gateway/Device";
                this.ResumeLayout(false);

            }
        }

        // End of class ConnectNode
    
}
