/*
 * Shows the properties of a selected wireless network node: an RSSI colour legend, a
 * Basic/Advanced tab control of field/value grids for either a gateway or a device, and a
 * Parent/Children tab control of relation grids. The designer code builds only the static panels
 * and the legend. The grids, their rows and the tab pages are built once, in the Shown handler, so
 * every update method first checks that rows exist and writes nothing before then. Callers pass a
 * DisplayPropertiesValues to UpdatePropertiesWindow, which marshals to the UI thread, fills column
 * 1 of the grids, swaps the tab pages for the node type and resizes the panels.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Honeywell.WirelessTool.DiagnosticView.Presentation;
namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// All grids, tab pages and panel heights are instance fields shared by these methods. Tab
    /// pages are never recreated, only moved in and out of the two tab controls, so each grid keeps
    /// its caption column from one node to the next.
    /// </summary>
    public class PropertiesForm : Form
    {
        #region Designer Controls

        /// <summary>
        /// Hosts tabControl_BasicAdvanced once AddControls runs. Its designer height of 234 lasts
        /// only until the form is shown, when UpdatePanelHeight sets it to 225.
        /// </summary>
        private System.Windows.Forms.Panel panelNodeData;
        /// <summary>
        /// Hosts tabControl_ParentsChildren at y 391, below the RSSI note. Its designer height of
        /// 227 is replaced by 310 when the form is shown.
        /// </summary>
        private System.Windows.Forms.Panel panelRelationData;
        /// <summary>
        /// Legend panel: green, orange and red boxes for Good, Medium and Bad, and a grey box for
        /// associated nodes not selected. No method in this class changes it after layout.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblMedium;
        private System.Windows.Forms.Label lblGood;
        private System.Windows.Forms.Label lblBad;
        private System.Windows.Forms.Label lblLegend;
        private System.Windows.Forms.Label labelDeviceNotSelected;
        private System.Windows.Forms.PictureBox pictureBox4;
        /// <summary>
        /// Static note placed at y 372, between the node data panel and the relation panel.
        /// </summary>
        private System.Windows.Forms.Label lblRSSI;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container, so components stays null and only the
            // base disposal runs here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the layout vertically: legend title at y 5, legend panel at 21 to 107, node panel
        /// from 126, RSSI note at 372 and relation panel from 391. The client area is 257 by 627
        /// with AutoScroll on, so a relation panel that grows to 310 (ending at 701) makes the form
        /// scroll.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelNodeData = new System.Windows.Forms.Panel();
            this.panelRelationData = new System.Windows.Forms.Panel();
            this.lblRSSI = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelDeviceNotSelected = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lblBad = new System.Windows.Forms.Label();
            this.lblMedium = new System.Windows.Forms.Label();
            this.lblGood = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblLegend = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelNodeData
            // 
            this.panelNodeData.Location = new System.Drawing.Point(0, 126);
            this.panelNodeData.Name = "panelNodeData";
            this.panelNodeData.Size = new System.Drawing.Size(250, 234);
            this.panelNodeData.TabIndex = 0;
            // 
            // panelRelationData
            // 
            this.panelRelationData.Location = new System.Drawing.Point(0, 391);
            this.panelRelationData.Name = "panelRelationData";
            this.panelRelationData.Size = new System.Drawing.Size(250, 227);
            this.panelRelationData.TabIndex = 5;
            // 
            // lblRSSI
            // 
            this.lblRSSI.AutoSize = true;
            this.lblRSSI.Location = new System.Drawing.Point(-1, 372);
            this.lblRSSI.Name = "lblRSSI";
            this.lblRSSI.Size = new System.Drawing.Size(241, 13);
            this.lblRSSI.TabIndex = 0;
            this.lblRSSI.Text = "Note - RSSI value lesser than -110 dBm is invalid.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelDeviceNotSelected);
            this.panel1.Controls.Add(this.pictureBox4);
            this.panel1.Controls.Add(this.lblBad);
            this.panel1.Controls.Add(this.lblMedium);
            this.panel1.Controls.Add(this.lblGood);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(0, 21);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 86);
            this.panel1.TabIndex = 6;
            // 
            // labelDeviceNotSelected
            // 
            this.labelDeviceNotSelected.AutoSize = true;
            this.labelDeviceNotSelected.Location = new System.Drawing.Point(33, 65);
            this.labelDeviceNotSelected.Name = "labelDeviceNotSelected";
            this.labelDeviceNotSelected.Size = new System.Drawing.Size(158, 13);
            this.labelDeviceNotSelected.TabIndex = 7;
            this.labelDeviceNotSelected.Text = "Associated Nodes Not Selected";
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox4.Location = new System.Drawing.Point(12, 65);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(15, 16);
            this.pictureBox4.TabIndex = 6;
            this.pictureBox4.TabStop = false;
            // 
            // lblBad
            // 
            this.lblBad.AutoSize = true;
            this.lblBad.Location = new System.Drawing.Point(33, 43);
            this.lblBad.Name = "lblBad";
            this.lblBad.Size = new System.Drawing.Size(26, 13);
            this.lblBad.TabIndex = 5;
            this.lblBad.Text = "Bad";
            // 
            // lblMedium
            // 
            this.lblMedium.AutoSize = true;
            this.lblMedium.Location = new System.Drawing.Point(33, 23);
            this.lblMedium.Name = "lblMedium";
            this.lblMedium.Size = new System.Drawing.Size(44, 13);
            this.lblMedium.TabIndex = 4;
            this.lblMedium.Text = "Medium";
            // 
            // lblGood
            // 
            this.lblGood.AutoSize = true;
            this.lblGood.Location = new System.Drawing.Point(33, 3);
            this.lblGood.Name = "lblGood";
            this.lblGood.Size = new System.Drawing.Size(33, 13);
            this.lblGood.TabIndex = 3;
            this.lblGood.Text = "Good";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Red;
            this.pictureBox3.Location = new System.Drawing.Point(12, 43);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(15, 16);
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Orange;
            this.pictureBox2.Location = new System.Drawing.Point(12, 23);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(15, 16);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Green;
            this.pictureBox1.Location = new System.Drawing.Point(12, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(15, 16);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblLegend
            // 
            this.lblLegend.AutoSize = true;
            this.lblLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegend.Location = new System.Drawing.Point(9, 5);
            this.lblLegend.Name = "lblLegend";
            this.lblLegend.Size = new System.Drawing.Size(82, 13);
            this.lblLegend.TabIndex = 7;
            this.lblLegend.Text = "RSSI Legend";
            // 
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(257, 627);
            this.Controls.Add(this.lblRSSI);
            this.Controls.Add(this.panelRelationData);
            this.Controls.Add(this.panelNodeData);
            this.Controls.Add(this.lblLegend);
            this.Controls.Add(this.panel1);
            this.Name = "PropertiesForm";
            this.ShowIcon = false;
            this.Text = "PropertiesForm";
            this.Shown += new System.EventHandler(this.PropertiesForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Builds only the designer layout. Before the form is first shown the grids have no
        /// columns or rows, so update calls made in that window fail their row-count checks and
        /// change nothing.
        /// </summary>
        public PropertiesForm()
        {
            this.InitializeComponent();

            this.SizeChanged += new EventHandler(PropertiesForm_SizeChanged);
        }

        /*Datagridview names of Gateway Node Data*/
        private DataGridView dgvNodeData_Gateway_Basic = new DataGridView();
        /// <summary>
        /// These grids are created along with the form, but their columns, rows and parent page are
        /// only assigned by DefineDatagridViews and AddControls when the form is first shown.
        /// </summary>
        private DataGridView dgvNodeData_Gateway_Advanced = new DataGridView();

        /*Datagridview names of Device Node Data*/
        private DataGridView dgvNodeData_Device_Basic = new DataGridView();
        private DataGridView dgvNodeData_Device_Advanced = new DataGridView();

        /*Datagridview names of Relations Data*/
        private DataGridView dgvParentData = new DataGridView();
        private DataGridView dgvChildrenData = new DataGridView();

        /*Variables to define Colors of objects*/
        Color clrDatagridviewBackground = Color.White;

        /*Tab controls which would function as panel for Parents/Children details*/
        TabControl tabControl_ParentsChildren = new TabControl();
        /// <summary>
        /// UpdatePropertiesWindow_Invoke adds and removes this page: it is taken out for a gateway
        /// and put back in front of tabpageChild for a device.
        /// </summary>
        TabPage tabpageParent = new TabPage("Parent Data");
        TabPage tabpageChild = new TabPage("Children Data");

        /*Tab controls which would function as panel for Basic/Advanced details*/
        TabControl tabControl_BasicAdvanced = new TabControl();
        /// <summary>
        /// The gateway and device pages carry the same captions but hold different grids.
        /// tabControl_BasicAdvanced shows only one pair at a time, chosen by node type.
        /// </summary>
        TabPage tabpageGatewayBasic = new TabPage("Basic Properties");
        TabPage tabpageGatewayAdvanced = new TabPage("Advanced Properties");

        TabPage tabpageDeviceBasic = new TabPage("Basic Properties");
        TabPage tabpageDeviceAdvanced = new TabPage("Advanced Properties");

        /*Variables to store heights of panels*/
        private int nPanelHeight_Parent = 310;
        /// <summary>
        /// Parent and children share the same height of 310, so switching between the relation tabs
        /// leaves the relation panel the same size.
        /// </summary>
        private int nPanelHeight_Children = 310;
        /// <summary>
        /// Height in pixels for either Basic page. The node panel starts at y 126, so at 225 it
        /// ends at 351.
        /// </summary>
        private int nPanelHeight_Basic = 225;
        /// <summary>
        /// Height for either Advanced page. 126 + 245 = 371, which ends just above the RSSI note at
        /// y 372.
        /// </summary>
        private int nPanelHeight_Advanced = 245;

        private void PropertiesForm_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Must run only once: a second call would add two more columns and another full set of
        /// rows to every grid. Rows are sized from each enum's LAST, and captions go into column 0.
        /// </summary>
        private void DefineDatagridViews()
        {
            // Column 0 holds the field caption and column 1 the value. Every update method writes
            // Cells[1] and depends on this order.
            this.dgvNodeData_Gateway_Basic.Columns.Add("colField", "Field");
            this.dgvNodeData_Gateway_Basic.Columns.Add("colValue", "Value");

            this.dgvNodeData_Gateway_Advanced.Columns.Add("colField", "Field");
            this.dgvNodeData_Gateway_Advanced.Columns.Add("colValue", "Value");

            this.dgvNodeData_Device_Basic.Columns.Add("colField", "Field");
            this.dgvNodeData_Device_Basic.Columns.Add("colValue", "Value");

            this.dgvNodeData_Device_Advanced.Columns.Add("colField", "Field");
            this.dgvNodeData_Device_Advanced.Columns.Add("colValue", "Value");

            this.dgvParentData.Columns.Add("colField", "Field");
            this.dgvParentData.Columns.Add("colValue", "Value");

            this.dgvChildrenData.Columns.Add("colField", "Field");
            this.dgvChildrenData.Columns.Add("colValue", "Value");

            // Called after the columns exist, because SetDatagridviewProperties marks as not
            // sortable only the columns already present.
            SetDatagridviewProperties(dgvNodeData_Gateway_Basic);
            SetDatagridviewProperties(dgvNodeData_Gateway_Advanced);

            SetDatagridviewProperties(dgvNodeData_Device_Basic);
            SetDatagridviewProperties(dgvNodeData_Device_Advanced);

            SetDatagridviewProperties(dgvParentData);
            SetDatagridviewProperties(dgvChildrenData);

            //We would display Parent Data first as when user selects a node, 
            //by default parents are displayed since its the first tab
            UpdatePanelHeight(this.nPanelHeight_Parent, PropertiesPanel.CHILD_PARENT);

            int nLoop = 0;
            // LAST equals the number of real members, so this adds one row per field. For Gateway
            // Basic that is 6 rows, indices 0 to 5.
            for (; nLoop < (int)NodeDataRows_Gateway_Basic.LAST; nLoop++)
            {
                dgvNodeData_Gateway_Basic.Rows.Add();
            }

            //NODE DATA - GATEWAY
            //Rows 0-5 on Basic Properties Tab
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_STATE].Cells[0].Value = "Device State";
            // Row positions come from the enum values, not from the order of these statements.
            // DEVICE_STATE is 2, so "Device State" is the third row, while SLOT_NUMBER (0) is
            // shown first.
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_TYPE].Cells[0].Value = "Device Type";
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.MAX_HOP_COUNT].Cells[0].Value = "Max Hop Count";
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.NETWORK_STATE].Cells[0].Value = "Network State";
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.SLOT_NUMBER].Cells[0].Value = "Slot Number";
            dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_LABEL].Cells[0].Value = "Device Label";
            
            //NODE DATA - GATEWAY
            //Rows 0-8 on Advanced Properties Tab
            nLoop = 0;
            // Nine rows for Gateway Advanced. Its enum puts Serial Number first and SLC Address
            // last.
            for (; nLoop < (int)NodeDataRows_Gateway_Advanced.LAST; nLoop++)
            {
                dgvNodeData_Gateway_Advanced.Rows.Add();
            }

            // Rows addition - Gateway Advanced 
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.BUILD_NUMBER].Cells[0].Value = "Build Number";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.END_TO_END_LATENCY].Cells[0].Value = "End To End Latency";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.FREQUENCY_CHANNELS].Cells[0].Value = "Frequency Channels";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.NETWORK_CAPACITY].Cells[0].Value = "Network Capacity";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SLC_ADDRESS].Cells[0].Value = "SLC Address";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.NETWORK_ID].Cells[0].Value = "Network ID";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SERIAL_NUMBER].Cells[0].Value = "Serial Number";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SUPER_FRAME_DURATION].Cells[0].Value = "Super Frame Duration";
            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.BATTERY_LIFE].Cells[0].Value = "Approximate Battery Life";

            //MODE DATA - DEVICE
            //Rows 0-4 on Basic Properties Tab
            nLoop = 0;
            // Device Basic has five rows. It has no Max Hop Count row, so its NETWORK_STATE index
            // is 3 rather than the gateway's 4.
            for (; nLoop < (int)NodeDataRows_Device_Basic.LAST; nLoop++)
            {
                dgvNodeData_Device_Basic.Rows.Add();
            }

            // Rows addition - Device Basic
            dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_STATE].Cells[0].Value = "Device State";
            dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_TYPE].Cells[0].Value = "Device Type";
            dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.NETWORK_STATE].Cells[0].Value = "Network State";
            dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.SLOT_NUMBER].Cells[0].Value = "Slot Number";
            dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_LABEL].Cells[0].Value = "Device Label";

            //MODE DATA - DEVICE
            //Rows 0-8 on Advanced Properties Tab
            nLoop = 0;
            // Device Advanced uses the same nine indices as Gateway Advanced, so the two grids
            // show their rows in the same order.
            for (; nLoop < (int)NodeDataRows_Device_Advanced.LAST; nLoop++)
            {
                dgvNodeData_Device_Advanced.Rows.Add();
            }

            // Rows addition - Device Advanced
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.BUILD_NUMBER].Cells[0].Value = "Build Number";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.END_TO_END_LATENCY].Cells[0].Value = "End To End Latency";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.FREQUENCY_CHANNELS].Cells[0].Value = "Frequency Channels";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.NETWORK_CAPACITY].Cells[0].Value = "Network Capacity";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.NETWORK_ID].Cells[0].Value = "Network ID";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SERIAL_NUMBER].Cells[0].Value = "Serial Number";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SUPER_FRAME_DURATION].Cells[0].Value = "Super Frame Duration";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.BATTERY_LIFE].Cells[0].Value = "Approximate Battery Life";
            dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SLC_ADDRESS].Cells[0].Value = "SLC Address";

            //PARENT DATA            
            nLoop = 0;
            // Six rows: address, slot and RSSI for each of two parents, grouped by parent in enum
            // order.
            for (; nLoop < (int)ParentDataRows.LAST; nLoop++)
            {
                dgvParentData.Rows.Add();
            }

            dgvParentData.Rows[(int)ParentDataRows.PARENT1_ADDRESS].Cells[0].Value = "Parent1 Address";
            dgvParentData.Rows[(int)ParentDataRows.PARENT1_SLOT].Cells[0].Value = "Parent1 Slot";
            dgvParentData.Rows[(int)ParentDataRows.PARENT1_RSSI].Cells[0].Value = "Parent1 RSSI(-dBm)";
            dgvParentData.Rows[(int)ParentDataRows.PARENT2_ADDRESS].Cells[0].Value = "Parent2 Address";
            dgvParentData.Rows[(int)ParentDataRows.PARENT2_SLOT].Cells[0].Value = "Parent2 Slot";
            dgvParentData.Rows[(int)ParentDataRows.PARENT2_RSSI].Cells[0].Value = "Parent2 RSSI(-dBm)";

            //CHILDREN DATA
            nLoop = 0;
            // Twelve rows: the same three-row group repeated for four children.
            for (; nLoop < (int)ChildDataRows.LAST; nLoop++)
            {
                dgvChildrenData.Rows.Add();
            }
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_ADDRESS].Cells[0].Value = "Child1 Address";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_SLOT].Cells[0].Value = "Child1 Slot";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_RSSI].Cells[0].Value = "Child1 RSSI(-dBm)";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_ADDRESS].Cells[0].Value = "Child2 Address";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_SLOT].Cells[0].Value = "Child2 Slot";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_RSSI].Cells[0].Value = "Child2 RSSI(-dBm)";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_ADDRESS].Cells[0].Value = "Child3 Address";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_SLOT].Cells[0].Value = "Child3 Slot";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_RSSI].Cells[0].Value = "Child3 RSSI(-dBm)";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_ADDRESS].Cells[0].Value = "Child4 Address";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_SLOT].Cells[0].Value = "Child4 Slot";
            dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_RSSI].Cells[0].Value = "Child4 RSSI(-dBm)";

            //We would display Basic Properties first as when user selects a node, 
            //by default Basic Properties are displayed since its the first tab
            UpdatePanelHeight(this.nPanelHeight_Basic, PropertiesPanel.BASIC_ADVANCED);
        }

        /// <summary>
        /// Sets a fixed width of 208 pixels, inside the 250-pixel host panels. Heights are set
        /// separately through UpdatePanelHeight.
        /// </summary>
        private void SetTabControlWidth(TabControl tc)
        {
            tc.Width = 208;
        }

        /// <summary>
        /// Update Network State of the node. 
        /// UpdatePropertiesWindow_Invoke cannot be used since it is not only
        /// update when the selected node is changed.
        /// </summary>
        /// <param name="strNetworkState"></param>
        public void UpdateNetworkState(string strNetworkState)
        {
            // Writes the state to both the gateway and the device grid whatever the node type,
            // because only one pair is on screen. Each check also tests the Advanced grid, so
            // nothing is written until DefineDatagridViews has added rows. There is no Invoke
            // marshaling here, unlike UpdatePropertiesWindow.
            if (dgvNodeData_Gateway_Basic != null &&
                dgvNodeData_Gateway_Basic.Rows != null &&
                dgvNodeData_Gateway_Basic.Rows.Count > 0 &&
                dgvNodeData_Gateway_Advanced != null &&
                dgvNodeData_Gateway_Advanced.Rows != null &&
                dgvNodeData_Gateway_Advanced.Rows.Count > 0)
            {
                // NETWORK_STATE is index 4 in the gateway enum; the device write below uses index
                // 3.
                dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.NETWORK_STATE].Cells[1].Value = strNetworkState;
            }

            if (dgvNodeData_Device_Basic != null &&
                dgvNodeData_Device_Basic.Rows != null &&
                dgvNodeData_Device_Basic.Rows.Count > 0 &&
                dgvNodeData_Device_Advanced != null &&
                dgvNodeData_Device_Advanced.Rows != null &&
                dgvNodeData_Device_Advanced.Rows.Count > 0)
            {
                dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.NETWORK_STATE].Cells[1].Value = strNetworkState;
            }                        
        }

        /// <summary>
        /// Fills the property grids with the values of the selected node
        /// and shows the tabs that belong to a gateway or a device.
        /// </summary>
        /// <param name="dispValues"></param>
        /// <param name="bIsGateway"></param>
        public void UpdatePropertiesWindow_Invoke(DisplayPropertiesValues dispValues, bool bIsGateway)
        {
            // An exception anywhere in this block is caught and discarded. Cells and tabs not yet
            // reached keep the previous node's values, and the finally block still clears the cell
            // selection.
            try
            {
                // bIsGateway chooses which grid pair is filled here and, further down, which tab
                // pages are shown.
                if (bIsGateway)
                {
                    if (dgvNodeData_Gateway_Basic != null &&
                        dgvNodeData_Gateway_Basic.Rows != null &&
                        dgvNodeData_Gateway_Basic.Rows.Count > 0 &&
                        dgvNodeData_Gateway_Advanced != null &&
                        dgvNodeData_Gateway_Advanced.Rows != null &&
                        dgvNodeData_Gateway_Advanced.Rows.Count > 0)
                    {
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_STATE].Cells[1].Value = dispValues.strDeviceState;
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_TYPE].Cells[1].Value = dispValues.strDeviceType;
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.MAX_HOP_COUNT].Cells[1].Value = dispValues.strMaxHopCount;
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.NETWORK_STATE].Cells[1].Value = dispValues.strNetworkState;
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.SLOT_NUMBER].Cells[1].Value = dispValues.strSlotNumber;
                        dgvNodeData_Gateway_Basic.Rows[(int)NodeDataRows_Gateway_Basic.DEVICE_LABEL].Cells[1].Value = dispValues.strDeviceLabel;

                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.BUILD_NUMBER].Cells[1].Value = dispValues.strBuildNumber;
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.END_TO_END_LATENCY].Cells[1].Value = dispValues.strEndToEndLatency;
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.FREQUENCY_CHANNELS].Cells[1].Value = dispValues.strFrequencyChannels;
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.NETWORK_CAPACITY].Cells[1].Value = dispValues.strNetworkCapacity;
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.NETWORK_ID].Cells[1].Value = dispValues.strNetworkID;
                        // Replace removes every occurrence of the serial prefix in the string, not
                        // only a leading one.
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SERIAL_NUMBER].Cells[1].Value = dispValues.strSerialNumber.Replace(DiagnosticsGlobal.strSerialPrepend, String.Empty);
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SUPER_FRAME_DURATION].Cells[1].Value = dispValues.strSuperFrameDuration;

                        // When the SLC address is null, this cell is not written and keeps the
                        // value from the previously shown gateway. The device branch writes an
                        // empty string in that case.
                        if (dispValues.strSLCAddress != null)
                        {
                            dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.SLC_ADDRESS].Cells[1].Value = dispValues.strSLCAddress.Replace(DiagnosticsGlobal.strSLCPrepend, String.Empty);
                        }

                        // Battery life is set to the not-applicable text whatever dispValues
                        // contains; the same holds in the device branch.
                        dgvNodeData_Gateway_Advanced.Rows[(int)NodeDataRows_Gateway_Advanced.BATTERY_LIFE].Cells[1].Value = ControlStrings.NOT_APPLICABLE;
                    }
                }
                else
                {
                                        
                    // Same row checks as the gateway branch, applied to the device pair.
                    if (dgvNodeData_Device_Basic != null &&
                        dgvNodeData_Device_Basic.Rows != null &&
                        dgvNodeData_Device_Basic.Rows.Count > 0 &&
                        dgvNodeData_Device_Advanced != null &&
                        dgvNodeData_Device_Advanced.Rows != null &&
                        dgvNodeData_Device_Advanced.Rows.Count > 0)
                        {
                        dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_STATE].Cells[1].Value = dispValues.strDeviceState;
                        dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_TYPE].Cells[1].Value = dispValues.strDeviceType;
                        dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.NETWORK_STATE].Cells[1].Value = dispValues.strNetworkState;
                        dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.SLOT_NUMBER].Cells[1].Value = dispValues.strSlotNumber;
                        dgvNodeData_Device_Basic.Rows[(int)NodeDataRows_Device_Basic.DEVICE_LABEL].Cells[1].Value = dispValues.strDeviceLabel;

                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.BUILD_NUMBER].Cells[1].Value = dispValues.strBuildNumber;
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.END_TO_END_LATENCY].Cells[1].Value = dispValues.strEndToEndLatency;
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.FREQUENCY_CHANNELS].Cells[1].Value = dispValues.strFrequencyChannels;
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.NETWORK_CAPACITY].Cells[1].Value = dispValues.strNetworkCapacity;
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.NETWORK_ID].Cells[1].Value = dispValues.strNetworkID;
                        // A null serial number becomes an empty string; otherwise the prefix is
                        // stripped as in the gateway branch.
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SERIAL_NUMBER].Cells[1].Value = dispValues.strSerialNumber == null ? String.Empty : dispValues.strSerialNumber.Replace(DiagnosticsGlobal.strSerialPrepend, String.Empty);
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SUPER_FRAME_DURATION].Cells[1].Value = dispValues.strSuperFrameDuration;
                        // A null SLC address becomes an empty string, so a device never keeps the
                        // previous node's SLC value.
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.SLC_ADDRESS].Cells[1].Value = dispValues.strSLCAddress == null ? String.Empty : dispValues.strSLCAddress.Replace(DiagnosticsGlobal.strSLCPrepend, String.Empty);
                        dgvNodeData_Device_Advanced.Rows[(int)NodeDataRows_Device_Advanced.BATTERY_LIFE].Cells[1].Value = ControlStrings.NOT_APPLICABLE;                        
                    }
                }

                // The relation grids are filled for both node types. For a gateway the parent grid
                // is still written, even though its tab is removed further down.
                if (dgvParentData != null &&
                    dgvParentData.Rows != null &&
                    dgvParentData.Rows.Count > 0 &&
                    dgvChildrenData != null &&
                    dgvChildrenData.Rows != null &&
                    dgvChildrenData.Rows.Count > 0)
                {
                    // Each write looks up its row by enum value, so the order of these statements
                    // does not affect where values land.
                    dgvParentData.Rows[(int)ParentDataRows.PARENT1_ADDRESS].Cells[1].Value = dispValues.strParent1Address;
                    dgvParentData.Rows[(int)ParentDataRows.PARENT1_RSSI].Cells[1].Value = dispValues.strParent1RSSI;
                    dgvParentData.Rows[(int)ParentDataRows.PARENT1_SLOT].Cells[1].Value = dispValues.strParent1Slot;
                    dgvParentData.Rows[(int)ParentDataRows.PARENT2_ADDRESS].Cells[1].Value = dispValues.strParent2Address;
                    dgvParentData.Rows[(int)ParentDataRows.PARENT2_RSSI].Cells[1].Value = dispValues.strParent2RSSI;
                    dgvParentData.Rows[(int)ParentDataRows.PARENT2_SLOT].Cells[1].Value = dispValues.strParent2Slot;

                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_ADDRESS].Cells[1].Value = dispValues.strChild1Address;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_RSSI].Cells[1].Value = dispValues.strChild1RSSI;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD1_SLOT].Cells[1].Value = dispValues.strChild1Slot;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_ADDRESS].Cells[1].Value = dispValues.strChild2Address;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_RSSI].Cells[1].Value = dispValues.strChild2RSSI;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD2_SLOT].Cells[1].Value = dispValues.strChild2Slot;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_ADDRESS].Cells[1].Value = dispValues.strChild3Address;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_RSSI].Cells[1].Value = dispValues.strChild3RSSI;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD3_SLOT].Cells[1].Value = dispValues.strChild3Slot;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_ADDRESS].Cells[1].Value = dispValues.strChild4Address;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_RSSI].Cells[1].Value = dispValues.strChild4RSSI;
                    dgvChildrenData.Rows[(int)ChildDataRows.CHILD4_SLOT].Cells[1].Value = dispValues.strChild4Slot;
                }

                // Clearing and re-adding runs on every call. After this step the Basic/Advanced
                // control holds exactly the two pages for the current node type, with Basic first.
                if (bIsGateway)
                {
                    this.tabControl_BasicAdvanced.TabPages.Clear();
                    this.tabControl_BasicAdvanced.TabPages.Add(tabpageGatewayBasic);
                    this.tabControl_BasicAdvanced.TabPages.Add(tabpageGatewayAdvanced);
                }
                else
                {
                    this.tabControl_BasicAdvanced.TabPages.Clear();
                    this.tabControl_BasicAdvanced.TabPages.Add(tabpageDeviceBasic);
                    this.tabControl_BasicAdvanced.TabPages.Add(tabpageDeviceAdvanced);
                }

                // A gateway shows only children; a device shows Parent first and then Children.
                if (bIsGateway)
                {
                    //If gateway is selected, then retain Children Relation tab and remove Parent Relation tab
                    if (this.tabControl_ParentsChildren.TabPages.Contains(tabpageParent))
                    {
                        // Removing the page leaves the parent grid inside it, so adding the page
                        // back later restores the grid with its captions.
                        this.tabControl_ParentsChildren.TabPages.Remove(tabpageParent);
                    }

                    //Show Children Data
                    UpdatePanelHeight(this.nPanelHeight_Children, PropertiesPanel.CHILD_PARENT);
                }
                else
                {
                    //Add Parent Relation if its not already present
                    if (!tabControl_ParentsChildren.TabPages.Contains(tabpageParent))
                    {
                        //Remove Children Relation, to maintain Panel layout
                        if (this.tabControl_ParentsChildren.TabPages.Contains(tabpageChild))
                        {
                            // Removing Children before adding Parent makes Parent index 0 and
                            // Children index 1. With pages [Children], adding only Parent would
                            // give [Children, Parent].
                            this.tabControl_ParentsChildren.TabPages.Remove(tabpageChild);
                        }

                        //By adding Parent page, and then adding Children Page, we are ensuring proper visual layout as per requirment                        
                        this.tabControl_ParentsChildren.TabPages.Add(this.tabpageParent);
                        // After the removal above this check always passes, so Children is added
                        // back behind Parent.
                        if (!this.tabControl_ParentsChildren.TabPages.Contains(tabpageChild))
                        {
                            this.tabControl_ParentsChildren.TabPages.Add(this.tabpageChild);
                        }                    
                    }

                    //Show Parent Data
                    UpdatePanelHeight(this.nPanelHeight_Parent, PropertiesPanel.CHILD_PARENT);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs after both success and a swallowed exception, so a newly filled grid does
                // not keep its first cell highlighted.
                ResetCursorForAllDatagridviews();
            }
        }

        /// <summary>
        /// When a new list of values is populated in the datagridview, 
        /// a cell automatically gets focus and also becomes visible.
        /// We don't want focus on any cell. So we reset cursor only for the cell.
        /// </summary>
        private void ResetCursorForAllDatagridviews()
        {
            // Each grid is handled on its own, and a null or empty grid is skipped inside
            // ResetDatagridviewCursor, so the order here does not matter.
            ResetDatagridviewCursor(dgvChildrenData);
            ResetDatagridviewCursor(dgvNodeData_Device_Advanced);
            ResetDatagridviewCursor(dgvNodeData_Device_Basic); 
            ResetDatagridviewCursor(dgvNodeData_Gateway_Advanced);
            ResetDatagridviewCursor(dgvNodeData_Gateway_Basic);
            ResetDatagridviewCursor(dgvParentData);
        }

        #region "Function Deifinitions"

        #region SetDatagridviewProperties
        /// <summary>
        /// Defines Datagridview properties
        /// </summary>
        /// <param name="dgv">Datagridview Object</param>
        private void SetDatagridviewProperties(DataGridView dgv)
        {
            // A null grid is ignored. Column sort modes are set only for the columns present at
            // the time of the call.
            if (dgv != null)
            {
                //Define none of the columns as sortable
                if (dgv.Columns != null)
                {
                    // The uint counter is cast back to int for the indexer. Both grids of every
                    // pair have exactly two columns when this runs.
                    for (uint nLoop = 0; nLoop < dgv.Columns.Count; nLoop++)
                    {
                        dgv.Columns[(int)nLoop].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }

                //Set Datagridview Properties
                dgv.ScrollBars = ScrollBars.Vertical;

                //Readonly
                dgv.ReadOnly = true;
                // The grids show fixed caption/value pairs. Users cannot edit cells, resize rows
                // or columns, or reorder columns.
                dgv.RowHeadersVisible = false;
                dgv.AllowUserToResizeRows = false;
                dgv.AllowUserToResizeColumns = false;
                dgv.AllowUserToOrderColumns = false;

                // Row headers are hidden, so in practice clicks select cells, and MultiSelect off
                // keeps it to one at a time.
                dgv.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                dgv.MultiSelect = false;

                //Set Datagridview Background
                dgv.BackgroundColor = clrDatagridviewBackground;
            }
        }
        #endregion

        #region ResetDatagridviewCursor
        /// <summary>
        /// When a new list of values is populated in the datagridview, 
        /// a cell automatically gets focus and also becomes visible.
        /// Reset Focus and Visible of the cell to remove these side effects.
        /// </summary>
        /// <param name="dgv"></param>
        private void ResetDatagridviewCursor(DataGridView dgv)
        {
            // Checks that row 0 and its first cell exist, so an empty grid is skipped. Only cell
            // (0,0) is deselected; a cell the user selected elsewhere stays selected.
            if (dgv != null &&
                dgv.Rows != null &&
                dgv.Rows.Count > 0 &&
                dgv.Rows[0].Cells != null &&
                dgv.Rows[0].Cells.Count > 0 &&
                dgv.Rows[0].Cells[0] != null)
            {
                dgv.Rows[0].Cells[0].Selected = false;
            }
        }
        #endregion

        #region AddControls
        /// <summary>
        /// Called once from the Shown handler after DefineDatagridViews. It hooks both tab-change
        /// handlers and puts each grid on its page. The gateway pages are placed first, so until
        /// the first update the Basic/Advanced control shows the gateway grids.
        /// </summary>
        private void AddControls()
        {   
            //Adding tabcontrol_BasicAdvanced on panelNodeData and datagridview as its child controls            
            this.tabControl_BasicAdvanced.SelectedIndexChanged+=new EventHandler(tabControl_BasicAdvanced_SelectedIndexChanged);

            //The tab pages are added without being tied to a node type (Gateway/Device).
            TabControl.TabPageCollection tabCollection =new TabControl.TabPageCollection(tabControl_BasicAdvanced); 
            
            // Each grid becomes a child of its own page. Later tab swaps move the pages, not the
            // grids.
            this.tabpageGatewayBasic.Controls.Add(dgvNodeData_Gateway_Basic);
            this.tabpageGatewayAdvanced.Controls.Add(dgvNodeData_Gateway_Advanced);

            this.tabpageDeviceBasic.Controls.Add(dgvNodeData_Device_Basic);
            this.tabpageDeviceAdvanced.Controls.Add(dgvNodeData_Device_Advanced);
                                    
            //Adding Gateway Node Data
            tabCollection.Add(tabpageGatewayBasic);
            // The collection wraps tabControl_BasicAdvanced, so Add on it puts the pages directly
            // into that control.
            tabCollection.Add(tabpageGatewayAdvanced);                     
            
            this.panelNodeData.Controls.Add(this.tabControl_BasicAdvanced); 
            // The width is set after the control is placed in panelNodeData. Its height was
            // already set by the UpdatePanelHeight calls in DefineDatagridViews.
            this.SetTabControlWidth(this.tabControl_BasicAdvanced);
            this.Controls.Add(this.panelNodeData);

            this.tabControl_ParentsChildren.SelectedIndexChanged += new EventHandler(tabControlParentsChildren_SelectedIndexChanged);

            //Adding tapcontrol_ParentChildren and datagridview as its child controls
            TabControl.TabPageCollection tabCollectionRelation = new TabControl.TabPageCollection(tabControl_ParentsChildren);
            // Parent is added before Children, so the indexes [0] and [1] in the next two lines
            // refer to those pages.
            tabCollectionRelation.Add(this.tabpageParent);
            tabCollectionRelation.Add(this.tabpageChild);
            tabCollectionRelation[0].Controls.Add(this.dgvParentData);
            tabCollectionRelation[1].Controls.Add(this.dgvChildrenData);            
            // Sets the same 310 that DefineDatagridViews already applied through
            // UpdatePanelHeight, so the relation control starts at the parent height.
            this.tabControl_ParentsChildren.Height = nPanelHeight_Parent;
            this.panelRelationData.Controls.Add(this.tabControl_ParentsChildren);
            this.SetTabControlWidth(this.tabControl_ParentsChildren);
            this.Controls.Add(this.panelRelationData);
            
        }
        #endregion

        /// <summary>
        /// This event is triggered when there is a change is selected index of tabcontrol. 
        /// We just update the panelheight.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_BasicAdvanced_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A SelectedIndex of -1 means no page is selected, for example while the control
                // is empty. Any cast or index error is caught and dropped.
                if (sender != null && ((TabControl)sender).SelectedIndex > -1)
                {
                    // Either Basic page (device or gateway) gets the 225 height, and any other
                    // page gets the Advanced height of 245. With the advanced page selected, the
                    // node panel ends at y 371.
                    if (this.tabControl_BasicAdvanced.TabPages[((TabControl)sender).SelectedIndex] == tabpageDeviceBasic)
                    {
                        UpdatePanelHeight(nPanelHeight_Basic, PropertiesPanel.BASIC_ADVANCED);
                    }
                    else if (this.tabControl_BasicAdvanced.TabPages[((TabControl)sender).SelectedIndex] == tabpageGatewayBasic)
                    {
                        UpdatePanelHeight(nPanelHeight_Basic, PropertiesPanel.BASIC_ADVANCED);
                    }
                    else
                    {
                        UpdatePanelHeight(nPanelHeight_Advanced, PropertiesPanel.BASIC_ADVANCED);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This event is triggered when there is a change is selected index of tabcontrol. 
        /// We just update the panelheight.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlParentsChildren_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender != null && ((TabControl)sender).SelectedIndex > -1)
                {
                    // Both branches pass 310, so switching relation tabs re-applies the same
                    // height.
                    if (this.tabControl_ParentsChildren.TabPages[((TabControl)sender).SelectedIndex] == tabpageParent)
                    {
                        UpdatePanelHeight(nPanelHeight_Parent, PropertiesPanel.CHILD_PARENT);
                    }
                    else
                    {
                        UpdatePanelHeight(nPanelHeight_Children, PropertiesPanel.CHILD_PARENT);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the tab control, its host panel and both grids of the chosen group to the same
        /// height. The panels do not move, so only their bottom edge changes.
        /// </summary>
        private void UpdatePanelHeight(int nHeight, PropertiesPanel enumPropertiesPanel)
        {            

            //Parent/Children Data
            if (enumPropertiesPanel == PropertiesPanel.CHILD_PARENT)
            {
                // Both the parent and the children grid are resized, whichever tab is visible, so
                // switching tabs needs no further resizing.
                this.tabControl_ParentsChildren.Height = nHeight;
                this.panelRelationData.Height = nHeight;

                this.dgvChildrenData.Height = nHeight;
                this.dgvParentData.Height = nHeight;
                
            }
            else if (enumPropertiesPanel == PropertiesPanel.BASIC_ADVANCED)
            {
                //Basic/Advanced Data
                this.tabControl_BasicAdvanced.Height = nHeight;
                this.panelNodeData.Height = nHeight;

                //Device
                this.dgvNodeData_Device_Basic.Height = nHeight;
                // Both the device and the gateway grids are resized together, so whichever pair is
                // placed in the control next already has the current height.
                this.dgvNodeData_Device_Advanced.Height = nHeight;

                //Gateway
                this.dgvNodeData_Gateway_Basic.Height = nHeight;
                this.dgvNodeData_Gateway_Advanced.Height = nHeight;                
            }
        }

        #region ENUMERATIONS if STRING FORMATTING NOT REQUIRED 

        /// <summary>
        /// Member values are row indices in dgvParentData, and LAST is the row count. A new field
        /// needs a value inserted before LAST, LAST raised by one, a caption in DefineDatagridViews
        /// and a value write in UpdatePropertiesWindow_Invoke.
        /// </summary>
        public enum ParentDataRows
        {
            PARENT1_ADDRESS = 0,
            PARENT1_SLOT = 1,
            PARENT1_RSSI = 2,
            PARENT2_ADDRESS = 3,
            PARENT2_SLOT = 4,
            PARENT2_RSSI = 5,
            LAST = 6
        }

        /// <summary>
        /// Rows come in groups of three per child: address, slot and RSSI. Child n's address is at
        /// index 3 × (n − 1); for example, CHILD3_ADDRESS is 6.
        /// </summary>
        public enum ChildDataRows
        {
            CHILD1_ADDRESS = 0,
            CHILD1_SLOT = 1,
            CHILD1_RSSI = 2,
            CHILD2_ADDRESS = 3,
            CHILD2_SLOT = 4,
            CHILD2_RSSI = 5,
            CHILD3_ADDRESS = 6,
            CHILD3_SLOT = 7,
            CHILD3_RSSI = 8,
            CHILD4_ADDRESS = 9,
            CHILD4_SLOT = 10,
            CHILD4_RSSI = 11,
            LAST = 12
        }

        /// <summary>
        /// These indices are used both for the captions in DefineDatagridViews and for the values
        /// in UpdatePropertiesWindow_Invoke, so the two always line up.
        /// </summary>
        public enum NodeDataRows_Gateway_Basic
        {
            SLOT_NUMBER = 0,
            MAX_HOP_COUNT = 1,
            DEVICE_STATE = 2,
            DEVICE_TYPE = 3,
            NETWORK_STATE = 4,
            DEVICE_LABEL = 5,
            LAST = 6
        }

        /// <summary>
        /// Matches NodeDataRows_Device_Advanced member for member. Changing one without the other
        /// makes the two advanced grids list their rows in different orders.
        /// </summary>
        public enum NodeDataRows_Gateway_Advanced
        {
            SERIAL_NUMBER = 0,
            SUPER_FRAME_DURATION = 1,
            END_TO_END_LATENCY = 2,
            NETWORK_CAPACITY = 3,
            FREQUENCY_CHANNELS = 4,
            BUILD_NUMBER = 5,
            NETWORK_ID = 6,
            BATTERY_LIFE = 7,
            SLC_ADDRESS = 8,
            LAST = 9
        }

        /// <summary>
        /// One member fewer than the gateway basic enum: there is no MAX_HOP_COUNT.
        /// </summary>
        public enum NodeDataRows_Device_Basic
        {
            SLOT_NUMBER = 0,
            DEVICE_STATE = 1,
            DEVICE_TYPE = 2,
            NETWORK_STATE = 3,
            DEVICE_LABEL = 4,
            LAST = 5
        }

        /// <summary>
        /// Same values as the gateway advanced enum. The device grid is filled through its own enum
        /// even so.
        /// </summary>
        public enum NodeDataRows_Device_Advanced
        {
            SERIAL_NUMBER = 0,
            SUPER_FRAME_DURATION = 1,
            END_TO_END_LATENCY = 2,
            NETWORK_CAPACITY = 3,
            FREQUENCY_CHANNELS = 4,
            BUILD_NUMBER = 5,
            NETWORK_ID = 6,
            BATTERY_LIFE = 7,
            SLC_ADDRESS = 8,
            LAST = 9
        }

        /// <summary>
        /// Chooses which group of controls UpdatePanelHeight resizes.
        /// </summary>
        private enum PropertiesPanel
        {
            BASIC_ADVANCED =0,
            CHILD_PARENT = 1
        }

        #endregion

        #endregion

        private void tabControlRelation_TabIndexChanged(object sender, EventArgs e)
        {
        }

        private void PropertiesForm1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The Shown event is raised only the first time a form is displayed, so the grids and tabs
        /// are built once. The form is hidden while they are built, and DefineDatagridViews runs
        /// before AddControls.
        /// </summary>
        private void PropertiesForm_Shown(object sender, EventArgs e)
        {
            this.Visible = false;
            this.DefineDatagridViews();
            this.AddControls();
            this.Visible = true;
        }

        /// <summary>
        /// Used for Unit testing to hide/unhide fields for Gateway and Non-Orphan devices 
        /// </summary>
        public void HideUnhideFields(bool bIsOrphanDevice, string strOrphanDeviceSerialNumber)
        {
            // Only the orphan case does anything; for a non-orphan this method returns without
            // changes.
            if (bIsOrphanDevice)
            {
                DisplayPropertiesValues dpv = new DisplayPropertiesValues();
                //Set the Device Properties
                dpv.strSLCAddress = String.Empty;
                // Only the SLC address and serial number are set. Every other cell receives
                // whatever a new DisplayPropertiesValues holds.
                dpv.strSerialNumber = strOrphanDeviceSerialNumber;

                // Passing true takes the gateway path: the gateway tabs are shown, the Parent tab
                // is removed and the SLC cell is written without its prefix.
                UpdatePropertiesWindow_Invoke(dpv, true);
            }
        }

        /// <summary>
        /// public function to invoke
        /// </summary>
        /// <param name="dispValues"></param>
        /// <param name="bIsGateway"></param>
        public void UpdatePropertiesWindow(DisplayPropertiesValues dispValues, bool bIsGateway)
        {
            //InvokeRequired required compares the thread ID of the
            //calling thread to the thread ID of the creating thread.
            //If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                // Invoke runs the same method again on the UI thread, where InvokeRequired is
                // false, and blocks the calling thread until it finishes.
                UpdatePropertiesWindow_Delegate updPropWind = new UpdatePropertiesWindow_Delegate(UpdatePropertiesWindow);
                this.Invoke(updPropWind, new object[] { dispValues, bIsGateway});
            }
            else
            {
                // Already on the UI thread, so the grids can be updated directly.
                UpdatePropertiesWindow_Invoke(dispValues, bIsGateway);
            }
        }

        /// <summary>
        /// The signature matches UpdatePropertiesWindow, so the method can be passed to Invoke with
        /// its two arguments.
        /// </summary>
        private delegate void UpdatePropertiesWindow_Delegate(DisplayPropertiesValues dispValues, bool bIsGateway);
    }
}
