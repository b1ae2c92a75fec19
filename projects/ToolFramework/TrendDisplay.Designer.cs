namespace ToolFramework
{
    partial class TrendDisplay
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrendDisplay));
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnOriginalState = new System.Windows.Forms.Button();
            this.btnHandMode = new System.Windows.Forms.Button();
            this.panelModes = new System.Windows.Forms.Panel();
            this.btnViewGrid = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.panelModes.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.AutoSize = true;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.Location = new System.Drawing.Point(87, 0);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(31, 31);
            this.btnZoomIn.TabIndex = 0;
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.MouseLeave += new System.EventHandler(this.btnZoomIn_MouseLeave);
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            this.btnZoomIn.MouseEnter += new System.EventHandler(this.btnZoomIn_MouseEnter);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.AutoSize = true;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.Location = new System.Drawing.Point(116, 0);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(31, 31);
            this.btnZoomOut.TabIndex = 1;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.MouseLeave += new System.EventHandler(this.btnZoomOut_MouseLeave);
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            this.btnZoomOut.MouseEnter += new System.EventHandler(this.btnZoomOut_MouseEnter);
            // 
            // btnOriginalState
            // 
            this.btnOriginalState.AutoSize = true;
            this.btnOriginalState.Image = ((System.Drawing.Image)(resources.GetObject("btnOriginalState.Image")));
            this.btnOriginalState.Location = new System.Drawing.Point(58, 0);
            this.btnOriginalState.Name = "btnOriginalState";
            this.btnOriginalState.Size = new System.Drawing.Size(31, 31);
            this.btnOriginalState.TabIndex = 2;
            this.btnOriginalState.UseVisualStyleBackColor = true;
            this.btnOriginalState.MouseLeave += new System.EventHandler(this.btnOriginalState_MouseLeave);
            this.btnOriginalState.Click += new System.EventHandler(this.btnOriginalState_Click);
            this.btnOriginalState.MouseEnter += new System.EventHandler(this.btnOriginalState_MouseEnter);
            // 
            // btnHandMode
            // 
            this.btnHandMode.Image = ((System.Drawing.Image)(resources.GetObject("btnHandMode.Image")));
            this.btnHandMode.Location = new System.Drawing.Point(0, 0);
            this.btnHandMode.Name = "btnHandMode";
            this.btnHandMode.Size = new System.Drawing.Size(31, 31);
            this.btnHandMode.TabIndex = 6;
            this.btnHandMode.UseVisualStyleBackColor = true;
            this.btnHandMode.MouseLeave += new System.EventHandler(this.btnHandMode_MouseLeave);
            this.btnHandMode.Click += new System.EventHandler(this.btnHandMode_Click);
            this.btnHandMode.MouseEnter += new System.EventHandler(this.btnHandMode_MouseEnter);
            // 
            // panelModes
            // 
            this.panelModes.Controls.Add(this.btnHandMode);
            this.panelModes.Controls.Add(this.btnViewGrid);
            this.panelModes.Controls.Add(this.btnZoomIn);
            this.panelModes.Controls.Add(this.btnOriginalState);
            this.panelModes.Controls.Add(this.btnZoomOut);
            this.panelModes.Location = new System.Drawing.Point(40, 3);
            this.panelModes.Name = "panelModes";
            this.panelModes.Size = new System.Drawing.Size(146, 30);
            this.panelModes.TabIndex = 6;
            // 
            // btnViewGrid
            // 
            this.btnViewGrid.Location = new System.Drawing.Point(29, 0);
            this.btnViewGrid.Name = "btnViewGrid";
            this.btnViewGrid.Size = new System.Drawing.Size(31, 31);
            this.btnViewGrid.TabIndex = 7;
            this.btnViewGrid.UseVisualStyleBackColor = true;
            this.btnViewGrid.MouseLeave += new System.EventHandler(this.btnViewGrid_MouseLeave);
            this.btnViewGrid.Click += new System.EventHandler(this.btnViewGrid_Click);
            this.btnViewGrid.MouseEnter += new System.EventHandler(this.btnViewGrid_MouseEnter);
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(3, 3);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(31, 31);
            this.btnConfigure.TabIndex = 8;
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.MouseLeave += new System.EventHandler(this.btnConfigure_MouseLeave);
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            this.btnConfigure.MouseEnter += new System.EventHandler(this.btnConfigure_MouseEnter);
            // 
            // TrendDisplay
            // 
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.panelModes);
            this.Name = "TrendDisplay";
            this.Size = new System.Drawing.Size(485, 387);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TrendDisplay_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrendDisplay_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TrendDisplay_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TrendDisplay_MouseUp);
            this.panelModes.ResumeLayout(false);
            this.panelModes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnOriginalState;
        private System.Windows.Forms.Button btnHandMode;
        private System.Windows.Forms.Panel panelModes;
        private System.Windows.Forms.Button btnViewGrid;
        private System.Windows.Forms.Button btnConfigure;
    }
}
