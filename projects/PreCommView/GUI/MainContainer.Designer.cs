namespace Honeywell.WirelessTool.PreCommView.GUI
{
    partial class MainContainer
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainerOuter;
        private System.Windows.Forms.SplitContainer splitContainerInner;
        private ProfileListViewer profileListViewer;
        private NodeListViewer nodeListViewer;
        private System.Windows.Forms.Panel propertyPanel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        private void InitializeComponent()
        {
            this.splitContainerOuter = new System.Windows.Forms.SplitContainer();
            this.splitContainerInner = new System.Windows.Forms.SplitContainer();
            this.profileListViewer = new ProfileListViewer();
            this.nodeListViewer = new NodeListViewer();
            this.propertyPanel = new System.Windows.Forms.Panel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.splitContainerOuter.Panel1.SuspendLayout();
            this.splitContainerOuter.Panel2.SuspendLayout();
            this.splitContainerOuter.SuspendLayout();
            this.splitContainerInner.Panel1.SuspendLayout();
            this.splitContainerInner.Panel2.SuspendLayout();
            this.splitContainerInner.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerOuter
            // 
            this.splitContainerOuter.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainerOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerOuter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerOuter.Location = new System.Drawing.Point(0, 0);
            this.splitContainerOuter.Name = "splitContainerOuter";
            // 
            // splitContainerOuter.Panel1
            // 
            this.splitContainerOuter.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerOuter.Panel1.Controls.Add(this.splitContainerInner);
            // 
            // splitContainerOuter.Panel2
            // 
            this.splitContainerOuter.Panel2.AutoScroll = true;
            this.splitContainerOuter.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerOuter.Panel2.Controls.Add(this.propertyPanel);
            this.splitContainerOuter.Size = new System.Drawing.Size(772, 497);
            this.splitContainerOuter.SplitterDistance = 262;
            this.splitContainerOuter.TabIndex = 0;
            // 
            // splitContainerInner
            // 
            this.splitContainerInner.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainerInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerInner.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerInner.Location = new System.Drawing.Point(0, 0);
            this.splitContainerInner.Name = "splitContainerInner";
            this.splitContainerInner.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerInner.Panel1
            // 
            this.splitContainerInner.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerInner.Panel1.Controls.Add(this.profileListViewer);
            // 
            // splitContainerInner.Panel2
            // 
            this.splitContainerInner.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainerInner.Panel2.Controls.Add(this.nodeListViewer);
            this.splitContainerInner.Size = new System.Drawing.Size(262, 497);
            this.splitContainerInner.SplitterDistance = 180;
            this.splitContainerInner.TabIndex = 0;
            // 
            // profileListViewer
            // 
            this.profileListViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileListViewer.Location = new System.Drawing.Point(0, 0);
            this.profileListViewer.Name = "profileListViewer";
            this.profileListViewer.Size = new System.Drawing.Size(262, 180);
            this.profileListViewer.TabIndex = 0;
            // 
            // nodeListViewer
            // 
            this.nodeListViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodeListViewer.Location = new System.Drawing.Point(0, 0);
            this.nodeListViewer.Name = "nodeListViewer";
            this.nodeListViewer.Size = new System.Drawing.Size(262, 313);
            this.nodeListViewer.TabIndex = 0;
            this.nodeListViewer.Load += new System.EventHandler(this.nodeListViewer_Load);
            // 
            // propertyPanel
            // 
            this.propertyPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.propertyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyPanel.Location = new System.Drawing.Point(0, 0);
            this.propertyPanel.Name = "propertyPanel";
            this.propertyPanel.Size = new System.Drawing.Size(506, 497);
            this.propertyPanel.TabIndex = 0;
            // 
            // MainContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(772, 497);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainerOuter);
            this.Name = "MainContainer";
            this.Text = "Pre Allocation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainContainer_FormClosing);
            this.splitContainerOuter.Panel1.ResumeLayout(false);
            this.splitContainerOuter.Panel2.ResumeLayout(false);
            this.splitContainerOuter.ResumeLayout(false);
            this.splitContainerInner.Panel1.ResumeLayout(false);
            this.splitContainerInner.Panel2.ResumeLayout(false);
            this.splitContainerInner.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
