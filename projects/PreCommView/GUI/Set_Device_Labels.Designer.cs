namespace Honeywell.WirelessTool.PreCommView.GUI
{
    partial class Set_Device_Labels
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Set_Device_Labels));
            this.gridDevicelabels = new System.Windows.Forms.DataGridView();
            this.colDeviceSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDevcieType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridDevicelabels)).BeginInit();
            this.SuspendLayout();
            // 
            // gridDevicelabels
            // 
            this.gridDevicelabels.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.gridDevicelabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDevicelabels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDeviceSerial,
            this.colDevcieType,
            this.colLabel});
            this.gridDevicelabels.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            resources.ApplyResources(this.gridDevicelabels, "gridDevicelabels");
            this.gridDevicelabels.MultiSelect = false;
            this.gridDevicelabels.Name = "gridDevicelabels";
            this.gridDevicelabels.RowHeadersVisible = false;
            this.gridDevicelabels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridDevicelabels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // colDeviceSerial
            // 
            resources.ApplyResources(this.colDeviceSerial, "colDeviceSerial");
            this.colDeviceSerial.Name = "colDeviceSerial";
            this.colDeviceSerial.ReadOnly = true;
            // 
            // colDevcieType
            // 
            resources.ApplyResources(this.colDevcieType, "colDevcieType");
            this.colDevcieType.Name = "colDevcieType";
            this.colDevcieType.ReadOnly = true;
            // 
            // colLabel
            // 
            resources.ApplyResources(this.colLabel, "colLabel");
            this.colLabel.Name = "colLabel";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Set_Device_Labels
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gridDevicelabels);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Set_Device_Labels";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Set_Device_Labels_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridDevicelabels)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gridDevicelabels;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDeviceSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDevcieType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLabel;
    }
}
