namespace ToolFramework
{
    partial class SearchFilter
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBack = new System.Windows.Forms.Panel();
            this.pnlHead = new System.Windows.Forms.Panel();
            this.lblSearchFilter = new System.Windows.Forms.Label();
            this.txtPropertySearchString = new System.Windows.Forms.TextBox();
            this.cmbEntitytype = new System.Windows.Forms.ComboBox();
            this.lblEntityType = new System.Windows.Forms.Label();
            this.lsbProperties = new System.Windows.Forms.ListBox();
            this.lblPropertyName = new System.Windows.Forms.Label();
            this.lblEntityName = new System.Windows.Forms.Label();
            this.cmbEntityName = new System.Windows.Forms.ComboBox();
            this.lblChildEntityType = new System.Windows.Forms.Label();
            this.cmbChildEntityType = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.pnlBack.SuspendLayout();
            this.pnlHead.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBack.Controls.Add(this.pnlHead);
            this.pnlBack.Controls.Add(this.txtPropertySearchString);
            this.pnlBack.Controls.Add(this.cmbEntitytype);
            this.pnlBack.Controls.Add(this.lblEntityType);
            this.pnlBack.Controls.Add(this.lsbProperties);
            this.pnlBack.Controls.Add(this.lblPropertyName);
            this.pnlBack.Controls.Add(this.lblEntityName);
            this.pnlBack.Controls.Add(this.cmbEntityName);
            this.pnlBack.Controls.Add(this.lblChildEntityType);
            this.pnlBack.Controls.Add(this.cmbChildEntityType);
            this.pnlBack.Controls.Add(this.btnOK);
            this.pnlBack.Controls.Add(this.btnCancel);
            this.pnlBack.Controls.Add(this.btnClearAll);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(358, 387);
            this.pnlBack.TabIndex = 0;
            // 
            // pnlHead
            // 
            this.pnlHead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHead.BackColor = System.Drawing.SystemColors.Control;
            this.pnlHead.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHead.Controls.Add(this.lblSearchFilter);
            this.pnlHead.Location = new System.Drawing.Point(-1, -1);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(358, 30);
            this.pnlHead.TabIndex = 8;
            this.pnlHead.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseMove);
            this.pnlHead.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseDown);
            this.pnlHead.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHead_MouseUp);
            // 
            // lblSearchFilter
            // 
            this.lblSearchFilter.AutoSize = true;
            this.lblSearchFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearchFilter.Location = new System.Drawing.Point(17, 8);
            this.lblSearchFilter.Name = "lblSearchFilter";
            this.lblSearchFilter.Size = new System.Drawing.Size(154, 15);
            this.lblSearchFilter.TabIndex = 0;
            this.lblSearchFilter.Text = m_objRM.GetString("ADVANCED_SEARCH_FILTER");
            // 
            // txtPropertySearchString
            // 
            this.txtPropertySearchString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPropertySearchString.Location = new System.Drawing.Point(179, 172);
            this.txtPropertySearchString.Name = "txtPropertySearchString";
            this.txtPropertySearchString.Size = new System.Drawing.Size(145, 20);
            this.txtPropertySearchString.TabIndex = 3;
            // 
            // cmbEntitytype
            // 
            this.cmbEntitytype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbEntitytype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntitytype.FormattingEnabled = true;
            this.cmbEntitytype.Location = new System.Drawing.Point(179, 53);
            this.cmbEntitytype.Name = "cmbEntitytype";
            this.cmbEntitytype.Size = new System.Drawing.Size(145, 21);
            this.cmbEntitytype.TabIndex = 0;
            this.cmbEntitytype.SelectedIndexChanged += new System.EventHandler(this.cmbEntitytype_SelectedIndexChanged);
            // 
            // lblEntityType
            // 
            this.lblEntityType.AutoSize = true;
            this.lblEntityType.Location = new System.Drawing.Point(17, 53);
            this.lblEntityType.Name = "lblEntityType";
            this.lblEntityType.Size = new System.Drawing.Size(60, 13);
            this.lblEntityType.TabIndex = 9;
            this.lblEntityType.Text = m_objRM.GetString("ENTITY_TYPE");
            // 
            // lsbProperties
            // 
            this.lsbProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lsbProperties.BackColor = System.Drawing.SystemColors.Window;
            this.lsbProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lsbProperties.FormattingEnabled = true;
            this.lsbProperties.Location = new System.Drawing.Point(-1, 215);
            this.lsbProperties.Name = "lsbProperties";
            this.lsbProperties.Size = new System.Drawing.Size(358, 119);
            this.lsbProperties.TabIndex = 4;
            // 
            // lblPropertyName
            // 
            this.lblPropertyName.AutoSize = true;
            this.lblPropertyName.Location = new System.Drawing.Point(17, 179);
            this.lblPropertyName.Name = "lblPropertyName";
            this.lblPropertyName.Size = new System.Drawing.Size(106, 13);
            this.lblPropertyName.TabIndex = 12;
            this.lblPropertyName.Text = m_objRM.GetString("ALL_OR_PART_OF_PROPERTY");
            // 
            // lblEntityName
            // 
            this.lblEntityName.AutoSize = true;
            this.lblEntityName.Location = new System.Drawing.Point(17, 137);
            this.lblEntityName.Name = "lblEntityName";
            this.lblEntityName.Size = new System.Drawing.Size(64, 13);
            this.lblEntityName.TabIndex = 11;
            this.lblEntityName.Text = m_objRM.GetString("ENTITY_NAME");
            // 
            // cmbEntityName
            // 
            this.cmbEntityName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbEntityName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntityName.FormattingEnabled = true;
            this.cmbEntityName.Location = new System.Drawing.Point(179, 129);
            this.cmbEntityName.Name = "cmbEntityName";
            this.cmbEntityName.Size = new System.Drawing.Size(145, 21);
            this.cmbEntityName.TabIndex = 2;
            this.cmbEntityName.SelectedIndexChanged += new System.EventHandler(this.cmbEntityName_SelectedIndexChanged);
            // 
            // lblChildEntityType
            // 
            this.lblChildEntityType.AutoSize = true;
            this.lblChildEntityType.Location = new System.Drawing.Point(17, 95);
            this.lblChildEntityType.Name = "lblChildEntityType";
            this.lblChildEntityType.Size = new System.Drawing.Size(90, 13);
            this.lblChildEntityType.TabIndex = 10;
            this.lblChildEntityType.Text = m_objRM.GetString("CHILD_ENTITY_NAME");
            // 
            // cmbChildEntityType
            // 
            this.cmbChildEntityType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbChildEntityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChildEntityType.FormattingEnabled = true;
            this.cmbChildEntityType.Location = new System.Drawing.Point(179, 87);
            this.cmbChildEntityType.Name = "cmbChildEntityType";
            this.cmbChildEntityType.Size = new System.Drawing.Size(145, 21);
            this.cmbChildEntityType.TabIndex = 1;
            this.cmbChildEntityType.SelectedIndexChanged += new System.EventHandler(this.cmbChildEntityType_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(141, 348);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = m_objRM.GetString("OK");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(262, 348);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = m_objRM.GetString("CANCEL");
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClearAll.Location = new System.Drawing.Point(20, 348);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 5;
            this.btnClearAll.Text = m_objRM.GetString("CLEAR_ALL");
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // SearchFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(358, 387);
            this.Controls.Add(this.pnlBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SearchFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = m_objRM.GetString("ADVANCED_SEARCH_FILTER");
            this.Load += new System.EventHandler(this.SearchFilter_Load);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            this.pnlHead.ResumeLayout(false);
            this.pnlHead.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Panel pnlHead;
        private System.Windows.Forms.TextBox txtPropertySearchString;
        private System.Windows.Forms.ComboBox cmbEntitytype;
        private System.Windows.Forms.Label lblEntityType;
        private System.Windows.Forms.ListBox lsbProperties;
        private System.Windows.Forms.Label lblPropertyName;
        private System.Windows.Forms.Label lblEntityName;
        private System.Windows.Forms.ComboBox cmbEntityName;
        private System.Windows.Forms.Label lblChildEntityType;
        private System.Windows.Forms.ComboBox cmbChildEntityType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Label lblSearchFilter;
    }
}
