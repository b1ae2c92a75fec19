namespace Honeywell.WirelessTool.PreCommView.GUI
{
    partial class ProfileListViewer
    {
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
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileListViewer));
            this.toolStripProfile = new System.Windows.Forms.ToolStrip();
            this.btnAddProfile = new System.Windows.Forms.ToolStripButton();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lstProfiles = new System.Windows.Forms.ListView();
            this.colProfileName = new System.Windows.Forms.ColumnHeader();
            this.colNetworkID = new System.Windows.Forms.ColumnHeader();
            this.contextProfile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRenameProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProfile.SuspendLayout();
            this.contextProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripProfile
            // 
            this.toolStripProfile.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddProfile,
            this.btnRemove,
            this.toolStripSeparator1});
            this.toolStripProfile.Location = new System.Drawing.Point(0, 0);
            this.toolStripProfile.Name = "toolStripProfile";
            this.toolStripProfile.Size = new System.Drawing.Size(301, 25);
            this.toolStripProfile.TabIndex = 0;
            this.toolStripProfile.Text = "toolStrip1";
            // 
            // btnAddProfile
            // 
            this.btnAddProfile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddProfile.Image = ((System.Drawing.Image)(resources.GetObject("btnAddProfile.Image")));
            this.btnAddProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddProfile.Name = "btnAddProfile";
            this.btnAddProfile.Size = new System.Drawing.Size(23, 22);
            this.btnAddProfile.Text = "Add New Profile";
            this.btnAddProfile.Click += new System.EventHandler(this.AddProfile_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemove.Image = Honeywell.WirelessTool.PreCommView.ControlStrings.Delete;
            this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(23, 22);
            this.btnRemove.Text = "Delete the selected profile";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lstProfiles
            // 
            this.lstProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProfileName,
            this.colNetworkID});
            this.lstProfiles.ContextMenuStrip = this.contextProfile;
            this.lstProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstProfiles.FullRowSelect = true;
            this.lstProfiles.HideSelection = false;
            this.lstProfiles.Location = new System.Drawing.Point(0, 25);
            this.lstProfiles.MultiSelect = false;
            this.lstProfiles.Name = "lstProfiles";
            this.lstProfiles.ShowItemToolTips = true;
            this.lstProfiles.Size = new System.Drawing.Size(301, 226);
            this.lstProfiles.TabIndex = 1;
            this.lstProfiles.UseCompatibleStateImageBehavior = false;
            this.lstProfiles.View = System.Windows.Forms.View.Details;
            this.lstProfiles.Resize += new System.EventHandler(this.lstProfiles_Resize);
            this.lstProfiles.SelectedIndexChanged += new System.EventHandler(this.ProfileList_SelectedIndexChanged);
            this.lstProfiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ProfileList_ColumnClick);
            this.lstProfiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstProfiles_KeyUp);
            this.lstProfiles.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstProfiles_ColumnWidthChanging);
            this.lstProfiles.Click += new System.EventHandler(this.ProfileList_Click);
            // 
            // colProfileName
            // 
            this.colProfileName.Text = "Profile Name";
            this.colProfileName.Width = 176;
            // 
            // colNetworkID
            // 
            this.colNetworkID.Text = "Network ID";
            this.colNetworkID.Width = 111;
            // 
            // contextProfile
            // 
            this.contextProfile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddProfile,
            this.mnuDeleteProfile,
            this.toolStripSeparator4,
            this.mnuRenameProfile});
            this.contextProfile.Name = "contextProfile";
            this.contextProfile.Size = new System.Drawing.Size(161, 76);
            // 
            // mnuAddProfile
            // 
            this.mnuAddProfile.Name = "mnuAddProfile";
            this.mnuAddProfile.Size = new System.Drawing.Size(160, 22);
            this.mnuAddProfile.Text = "&Add New Profile";
            this.mnuAddProfile.Click += new System.EventHandler(this.AddProfile_Click);
            // 
            // mnuDeleteProfile
            // 
            this.mnuDeleteProfile.Name = "mnuDeleteProfile";
            this.mnuDeleteProfile.Size = new System.Drawing.Size(160, 22);
            this.mnuDeleteProfile.Text = "&Delete Profile";
            this.mnuDeleteProfile.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuRenameProfile
            // 
            this.mnuRenameProfile.Name = "mnuRenameProfile";
            this.mnuRenameProfile.Size = new System.Drawing.Size(160, 22);
            this.mnuRenameProfile.Text = "Re&name";
            this.mnuRenameProfile.Click += new System.EventHandler(this.mnuRenameProfile_Click);
            // 
            // ProfileListViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstProfiles);
            this.Controls.Add(this.toolStripProfile);
            this.Name = "ProfileListViewer";
            this.Size = new System.Drawing.Size(301, 251);
            this.toolStripProfile.ResumeLayout(false);
            this.toolStripProfile.PerformLayout();
            this.contextProfile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripProfile;
        private System.Windows.Forms.ListView lstProfiles;
        private System.Windows.Forms.ColumnHeader colProfileName;
        private System.Windows.Forms.ColumnHeader colNetworkID;
        private System.Windows.Forms.ContextMenuStrip contextProfile;
        private System.Windows.Forms.ToolStripButton btnAddProfile;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddProfile;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteProfile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuRenameProfile;
    }
}
