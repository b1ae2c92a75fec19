namespace Honeywell.WirelessTool.PreCommView.GUI
{
    partial class PrecommissionDevice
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lstviewFactoryDefaultDevices = new System.Windows.Forms.ListView();
            this.colCheckBox = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.btnSendProfile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.lblProfileNameValue = new System.Windows.Forms.Label();
            this.chkbxSelectAll = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 249);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(431, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // lstviewFactoryDefaultDevices
            // 
            this.lstviewFactoryDefaultDevices.CheckBoxes = true;
            this.lstviewFactoryDefaultDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCheckBox,
            this.colType,
            this.colStatus});
            this.lstviewFactoryDefaultDevices.FullRowSelect = true;
            this.lstviewFactoryDefaultDevices.Location = new System.Drawing.Point(12, 41);
            this.lstviewFactoryDefaultDevices.Name = "lstviewFactoryDefaultDevices";
            this.lstviewFactoryDefaultDevices.Size = new System.Drawing.Size(431, 202);
            this.lstviewFactoryDefaultDevices.TabIndex = 1;
            this.lstviewFactoryDefaultDevices.UseCompatibleStateImageBehavior = false;
            this.lstviewFactoryDefaultDevices.View = System.Windows.Forms.View.Details;
            this.lstviewFactoryDefaultDevices.Resize += new System.EventHandler(this.listView1_Resize);
            this.lstviewFactoryDefaultDevices.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.lstviewFactoryDefaultDevices.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            this.lstviewFactoryDefaultDevices.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstviewFactoryDefaultDevices_ItemSelectionChanged);
            this.lstviewFactoryDefaultDevices.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
            // 
            // colCheckBox
            // 
            this.colCheckBox.Text = "       Serial Number";
            this.colCheckBox.Width = 130;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 145;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 106;
            // 
            // btnSendProfile
            // 
            this.btnSendProfile.Location = new System.Drawing.Point(268, 278);
            this.btnSendProfile.Name = "btnSendProfile";
            this.btnSendProfile.Size = new System.Drawing.Size(94, 23);
            this.btnSendProfile.TabIndex = 2;
            this.btnSendProfile.Text = "&Send Profile";
            this.btnSendProfile.UseVisualStyleBackColor = true;
            this.btnSendProfile.Click += new System.EventHandler(this.btnSendProfile_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(368, 278);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblProfileName
            // 
            this.lblProfileName.AutoSize = true;
            this.lblProfileName.Location = new System.Drawing.Point(12, 13);
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.Size = new System.Drawing.Size(73, 13);
            this.lblProfileName.TabIndex = 4;
            this.lblProfileName.Text = "Profile Name: ";
            // 
            // lblProfileNameValue
            // 
            this.lblProfileNameValue.AutoSize = true;
            this.lblProfileNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProfileNameValue.Location = new System.Drawing.Point(91, 13);
            this.lblProfileNameValue.Name = "lblProfileNameValue";
            this.lblProfileNameValue.Size = new System.Drawing.Size(14, 13);
            this.lblProfileNameValue.TabIndex = 5;
            this.lblProfileNameValue.Text = "1";
            // 
            // chkbxSelectAll
            // 
            this.chkbxSelectAll.AutoSize = true;
            this.chkbxSelectAll.Location = new System.Drawing.Point(18, 47);
            this.chkbxSelectAll.Name = "chkbxSelectAll";
            this.chkbxSelectAll.Size = new System.Drawing.Size(15, 14);
            this.chkbxSelectAll.TabIndex = 7;
            this.chkbxSelectAll.UseVisualStyleBackColor = true;
            this.chkbxSelectAll.CheckedChanged += new System.EventHandler(this.chkbxSelectAll_CheckedChanged);
            // 
            // PrecommissionDevice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 310);
            this.ControlBox = false;
            this.Controls.Add(this.chkbxSelectAll);
            this.Controls.Add(this.lblProfileNameValue);
            this.Controls.Add(this.lblProfileName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSendProfile);
            this.Controls.Add(this.lstviewFactoryDefaultDevices);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrecommissionDevice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send Profile Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressStatus_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ListView lstviewFactoryDefaultDevices;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.Button btnSendProfile;
        private System.Windows.Forms.ColumnHeader colCheckBox;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblProfileName;
        private System.Windows.Forms.Label lblProfileNameValue;
        private System.Windows.Forms.CheckBox chkbxSelectAll;
    }
}
