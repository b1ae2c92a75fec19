namespace Honeywell.WirelessTool.PreCommView.GUI
{
    partial class NodeProperty
    {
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
            this.txtSecurityKey = new System.Windows.Forms.MaskedTextBox();
            this.btnRetrieve = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.gbNodeInformation = new System.Windows.Forms.GroupBox();
            this.cmbPanelType = new System.Windows.Forms.ComboBox();
            this.lblPanelType = new System.Windows.Forms.Label();
            this.dateTimePickerOnlyTime = new System.Windows.Forms.DateTimePicker();
            this.labelFirePanelBrand = new System.Windows.Forms.Label();
            this.comboBoxFirePanelBrand = new System.Windows.Forms.ComboBox();
            this.groupBoxDayLightSavingsEnableDisable = new System.Windows.Forms.GroupBox();
            this.textBoxEndMonth = new System.Windows.Forms.ComboBox();
            this.textBoxStartMonth = new System.Windows.Forms.ComboBox();
            this.textBoxEndWeek = new System.Windows.Forms.ComboBox();
            this.textBoxStartWeek = new System.Windows.Forms.ComboBox();
            this.labelEndMonth = new System.Windows.Forms.Label();
            this.labelStartMonth = new System.Windows.Forms.Label();
            this.labelEndWeek = new System.Windows.Forms.Label();
            this.labelStartWeek = new System.Windows.Forms.Label();
            this.radioButtonDLDisable = new System.Windows.Forms.RadioButton();
            this.radioButtonDLEnable = new System.Windows.Forms.RadioButton();
            this.labelDayLightSavings = new System.Windows.Forms.Label();
            this.labelMeshNetworkType = new System.Windows.Forms.Label();
            this.comboBoxMeshNetworkType = new System.Windows.Forms.ComboBox();
            this.dateTimePickerDateTimeSettings = new System.Windows.Forms.DateTimePicker();
            this.lblDateTimeSettings = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.lblRegion = new System.Windows.Forms.Label();
            this.txtRegion = new System.Windows.Forms.TextBox();
            this.lblNetworkID = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblSecurityKey = new System.Windows.Forms.Label();
            this.txtNetworkID = new System.Windows.Forms.TextBox();
            this.lblNodeName = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblNodeType = new System.Windows.Forms.Label();
            this.lblNodeState = new System.Windows.Forms.Label();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.txtNodeType = new System.Windows.Forms.TextBox();
            this.txtNodeState = new System.Windows.Forms.TextBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDiscard = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnAutoGenerate = new System.Windows.Forms.Button();
            this.tooltipNode = new System.Windows.Forms.ToolTip(this.components);
            this.lblOEMID = new System.Windows.Forms.Label();
            this.txtOEMID = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gbNodeInformation.SuspendLayout();
            this.groupBoxDayLightSavingsEnableDisable.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSecurityKey
            // 
            this.txtSecurityKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSecurityKey.Location = new System.Drawing.Point(163, 149);
            this.txtSecurityKey.Mask = "AA-AA-AA-AA-AA-AA-AA-AA";
            this.txtSecurityKey.MaximumSize = new System.Drawing.Size(350, 25);
            this.txtSecurityKey.Name = "txtSecurityKey";
            this.txtSecurityKey.ShortcutsEnabled = false;
            this.txtSecurityKey.Size = new System.Drawing.Size(340, 20);
            this.txtSecurityKey.TabIndex = 8;
            this.tooltipNode.SetToolTip(this.txtSecurityKey, "Please enter the valid Security Key (Range : 0-9,A-F).");
            this.txtSecurityKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecurityKey_KeyDown);
            this.txtSecurityKey.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.txtSecurityKey_MaskInputRejected);
            this.txtSecurityKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecurityKey_KeyPress);
            this.txtSecurityKey.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // btnRetrieve
            // 
            this.btnRetrieve.Location = new System.Drawing.Point(191, 227);
            this.btnRetrieve.Name = "btnRetrieve";
            this.btnRetrieve.Size = new System.Drawing.Size(75, 23);
            this.btnRetrieve.TabIndex = 23;
            this.btnRetrieve.Text = "Re&trieve";
            this.tooltipNode.SetToolTip(this.btnRetrieve, "Retrieve the current device data.");
            this.btnRetrieve.UseVisualStyleBackColor = true;
            this.btnRetrieve.Click += new System.EventHandler(this.btnRetrieve_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(99, 227);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 22;
            this.btnReset.Text = "Re&set";
            this.tooltipNode.SetToolTip(this.btnReset, "Reset the current device to factory default settings.\r\n(Resetting device will take" +
        " ~30 to 60 seconds. Hence try\r\ncommunicating to this device after this time peri" +
        "od.)");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(283, 227);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 24;
            this.btnSend.Text = "Se&nd";
            this.tooltipNode.SetToolTip(this.btnSend, "Send the profile to the current device.");
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // gbNodeInformation
            // 
            this.gbNodeInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbNodeInformation.Controls.Add(this.cmbPanelType);
            this.gbNodeInformation.Controls.Add(this.lblPanelType);
            this.gbNodeInformation.Controls.Add(this.dateTimePickerOnlyTime);
            this.gbNodeInformation.Controls.Add(this.labelFirePanelBrand);
            this.gbNodeInformation.Controls.Add(this.comboBoxFirePanelBrand);
            this.gbNodeInformation.Controls.Add(this.groupBoxDayLightSavingsEnableDisable);
            this.gbNodeInformation.Controls.Add(this.labelDayLightSavings);
            this.gbNodeInformation.Controls.Add(this.labelMeshNetworkType);
            this.gbNodeInformation.Controls.Add(this.comboBoxMeshNetworkType);
            this.gbNodeInformation.Controls.Add(this.dateTimePickerDateTimeSettings);
            this.gbNodeInformation.Controls.Add(this.lblDateTimeSettings);
            this.gbNodeInformation.Controls.Add(this.groupBox1);
            this.gbNodeInformation.Controls.Add(this.cmbCountry);
            this.gbNodeInformation.Controls.Add(this.txtSecurityKey);
            this.gbNodeInformation.Controls.Add(this.lblRegion);
            this.gbNodeInformation.Controls.Add(this.txtRegion);
            this.gbNodeInformation.Controls.Add(this.lblNetworkID);
            this.gbNodeInformation.Controls.Add(this.lblCountry);
            this.gbNodeInformation.Controls.Add(this.lblSecurityKey);
            this.gbNodeInformation.Controls.Add(this.txtNetworkID);
            this.gbNodeInformation.Location = new System.Drawing.Point(16, 277);
            this.gbNodeInformation.Name = "gbNodeInformation";
            this.gbNodeInformation.Size = new System.Drawing.Size(520, 467);
            this.gbNodeInformation.TabIndex = 6;
            this.gbNodeInformation.TabStop = false;
            this.gbNodeInformation.Text = "Node Information";
            // 
            // cmbPanelType
            // 
            this.cmbPanelType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPanelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPanelType.FormattingEnabled = true;
            this.cmbPanelType.Location = new System.Drawing.Point(161, 284);
            this.cmbPanelType.MaximumSize = new System.Drawing.Size(350, 0);
            this.cmbPanelType.Name = "cmbPanelType";
            this.cmbPanelType.Size = new System.Drawing.Size(340, 21);
            this.cmbPanelType.TabIndex = 13;
            // 
            // lblPanelType
            // 
            this.lblPanelType.AutoSize = true;
            this.lblPanelType.Location = new System.Drawing.Point(14, 287);
            this.lblPanelType.Name = "lblPanelType";
            this.lblPanelType.Size = new System.Drawing.Size(61, 13);
            this.lblPanelType.TabIndex = 50;
            this.lblPanelType.Text = "Panel Type";
            this.lblPanelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePickerOnlyTime
            // 
            this.dateTimePickerOnlyTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerOnlyTime.Location = new System.Drawing.Point(347, 184);
            this.dateTimePickerOnlyTime.Name = "dateTimePickerOnlyTime";
            this.dateTimePickerOnlyTime.ShowUpDown = true;
            this.dateTimePickerOnlyTime.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerOnlyTime.TabIndex = 10;
            // 
            // labelFirePanelBrand
            // 
            this.labelFirePanelBrand.AutoSize = true;
            this.labelFirePanelBrand.Location = new System.Drawing.Point(14, 257);
            this.labelFirePanelBrand.Name = "labelFirePanelBrand";
            this.labelFirePanelBrand.Size = new System.Drawing.Size(85, 13);
            this.labelFirePanelBrand.TabIndex = 48;
            this.labelFirePanelBrand.Text = "Fire Panel Brand";
            // 
            // comboBoxFirePanelBrand
            // 
            this.comboBoxFirePanelBrand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFirePanelBrand.FormattingEnabled = true;
            this.comboBoxFirePanelBrand.Location = new System.Drawing.Point(161, 254);
            this.comboBoxFirePanelBrand.Name = "comboBoxFirePanelBrand";
            this.comboBoxFirePanelBrand.Size = new System.Drawing.Size(352, 21);
            this.comboBoxFirePanelBrand.TabIndex = 12;
            this.comboBoxFirePanelBrand.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirePanelBrand_SelectedIndexChanged);
            // 
            // groupBoxDayLightSavingsEnableDisable
            // 
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.textBoxEndMonth);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.textBoxStartMonth);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.textBoxEndWeek);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.textBoxStartWeek);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.labelEndMonth);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.labelStartMonth);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.labelEndWeek);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.labelStartWeek);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.radioButtonDLDisable);
            this.groupBoxDayLightSavingsEnableDisable.Controls.Add(this.radioButtonDLEnable);
            this.groupBoxDayLightSavingsEnableDisable.Location = new System.Drawing.Point(163, 309);
            this.groupBoxDayLightSavingsEnableDisable.Name = "groupBoxDayLightSavingsEnableDisable";
            this.groupBoxDayLightSavingsEnableDisable.Size = new System.Drawing.Size(350, 109);
            this.groupBoxDayLightSavingsEnableDisable.TabIndex = 14;
            this.groupBoxDayLightSavingsEnableDisable.TabStop = false;
            // 
            // textBoxEndMonth
            // 
            this.textBoxEndMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxEndMonth.FormattingEnabled = true;
            this.textBoxEndMonth.Items.AddRange(new object[] {
            "September",
            "October",
            "November"});
            this.textBoxEndMonth.Location = new System.Drawing.Point(242, 106);
            this.textBoxEndMonth.Name = "textBoxEndMonth";
            this.textBoxEndMonth.Size = new System.Drawing.Size(101, 21);
            this.textBoxEndMonth.TabIndex = 19;
            // 
            // textBoxStartMonth
            // 
            this.textBoxStartMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxStartMonth.FormattingEnabled = true;
            this.textBoxStartMonth.Items.AddRange(new object[] {
            "March",
            "April",
            "May"});
            this.textBoxStartMonth.Location = new System.Drawing.Point(242, 69);
            this.textBoxStartMonth.Name = "textBoxStartMonth";
            this.textBoxStartMonth.Size = new System.Drawing.Size(102, 21);
            this.textBoxStartMonth.TabIndex = 17;
            // 
            // textBoxEndWeek
            // 
            this.textBoxEndWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxEndWeek.FormattingEnabled = true;
            this.textBoxEndWeek.Items.AddRange(new object[] {
            "Week 1",
            "Week 2",
            "Week 3",
            "Week 4",
            "Last Week"});
            this.textBoxEndWeek.Location = new System.Drawing.Point(64, 101);
            this.textBoxEndWeek.Name = "textBoxEndWeek";
            this.textBoxEndWeek.Size = new System.Drawing.Size(101, 21);
            this.textBoxEndWeek.TabIndex = 18;
            // 
            // textBoxStartWeek
            // 
            this.textBoxStartWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxStartWeek.FormattingEnabled = true;
            this.textBoxStartWeek.Items.AddRange(new object[] {
            "Week 1",
            "Week 2",
            "Week 3",
            "Week 4",
            "Last Week"});
            this.textBoxStartWeek.Location = new System.Drawing.Point(66, 70);
            this.textBoxStartWeek.Name = "textBoxStartWeek";
            this.textBoxStartWeek.Size = new System.Drawing.Size(100, 21);
            this.textBoxStartWeek.TabIndex = 16;
            // 
            // labelEndMonth
            // 
            this.labelEndMonth.AutoSize = true;
            this.labelEndMonth.Location = new System.Drawing.Point(175, 109);
            this.labelEndMonth.Name = "labelEndMonth";
            this.labelEndMonth.Size = new System.Drawing.Size(59, 13);
            this.labelEndMonth.TabIndex = 38;
            this.labelEndMonth.Text = "End Month";
            // 
            // labelStartMonth
            // 
            this.labelStartMonth.AutoSize = true;
            this.labelStartMonth.Location = new System.Drawing.Point(175, 72);
            this.labelStartMonth.Name = "labelStartMonth";
            this.labelStartMonth.Size = new System.Drawing.Size(62, 13);
            this.labelStartMonth.TabIndex = 37;
            this.labelStartMonth.Text = "Start Month";
            // 
            // labelEndWeek
            // 
            this.labelEndWeek.AutoSize = true;
            this.labelEndWeek.Location = new System.Drawing.Point(1, 103);
            this.labelEndWeek.Name = "labelEndWeek";
            this.labelEndWeek.Size = new System.Drawing.Size(58, 13);
            this.labelEndWeek.TabIndex = 36;
            this.labelEndWeek.Text = "End Week";
            // 
            // labelStartWeek
            // 
            this.labelStartWeek.AutoSize = true;
            this.labelStartWeek.Location = new System.Drawing.Point(2, 71);
            this.labelStartWeek.Name = "labelStartWeek";
            this.labelStartWeek.Size = new System.Drawing.Size(61, 13);
            this.labelStartWeek.TabIndex = 35;
            this.labelStartWeek.Text = "Start Week";
            // 
            // radioButtonDLDisable
            // 
            this.radioButtonDLDisable.AutoSize = true;
            this.radioButtonDLDisable.Location = new System.Drawing.Point(108, 46);
            this.radioButtonDLDisable.Name = "radioButtonDLDisable";
            this.radioButtonDLDisable.Size = new System.Drawing.Size(60, 17);
            this.radioButtonDLDisable.TabIndex = 15;
            this.radioButtonDLDisable.TabStop = true;
            this.radioButtonDLDisable.Text = "Disable";
            this.radioButtonDLDisable.UseVisualStyleBackColor = true;
            this.radioButtonDLDisable.CheckedChanged += new System.EventHandler(this.radioButtonDLDisable_CheckedChanged);
            // 
            // radioButtonDLEnable
            // 
            this.radioButtonDLEnable.AutoSize = true;
            this.radioButtonDLEnable.Location = new System.Drawing.Point(12, 43);
            this.radioButtonDLEnable.Name = "radioButtonDLEnable";
            this.radioButtonDLEnable.Size = new System.Drawing.Size(58, 17);
            this.radioButtonDLEnable.TabIndex = 14;
            this.radioButtonDLEnable.TabStop = true;
            this.radioButtonDLEnable.Text = "Enable";
            this.radioButtonDLEnable.UseVisualStyleBackColor = true;
            this.radioButtonDLEnable.CheckedChanged += new System.EventHandler(this.radioButtonDLEnable_CheckedChanged);
            // 
            // labelDayLightSavings
            // 
            this.labelDayLightSavings.AutoSize = true;
            this.labelDayLightSavings.Location = new System.Drawing.Point(14, 326);
            this.labelDayLightSavings.Name = "labelDayLightSavings";
            this.labelDayLightSavings.Size = new System.Drawing.Size(93, 13);
            this.labelDayLightSavings.TabIndex = 25;
            this.labelDayLightSavings.Text = "Day Light Savings";
            // 
            // labelMeshNetworkType
            // 
            this.labelMeshNetworkType.AutoSize = true;
            this.labelMeshNetworkType.Location = new System.Drawing.Point(14, 222);
            this.labelMeshNetworkType.Name = "labelMeshNetworkType";
            this.labelMeshNetworkType.Size = new System.Drawing.Size(103, 13);
            this.labelMeshNetworkType.TabIndex = 24;
            this.labelMeshNetworkType.Text = "Mesh Network Type";
            // 
            // comboBoxMeshNetworkType
            // 
            this.comboBoxMeshNetworkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeshNetworkType.FormattingEnabled = true;
            this.comboBoxMeshNetworkType.Location = new System.Drawing.Point(162, 219);
            this.comboBoxMeshNetworkType.Name = "comboBoxMeshNetworkType";
            this.comboBoxMeshNetworkType.Size = new System.Drawing.Size(350, 21);
            this.comboBoxMeshNetworkType.TabIndex = 11;
            // 
            // dateTimePickerDateTimeSettings
            // 
            this.dateTimePickerDateTimeSettings.Location = new System.Drawing.Point(162, 184);
            this.dateTimePickerDateTimeSettings.Name = "dateTimePickerDateTimeSettings";
            this.dateTimePickerDateTimeSettings.Size = new System.Drawing.Size(168, 20);
            this.dateTimePickerDateTimeSettings.TabIndex = 9;
            this.tooltipNode.SetToolTip(this.dateTimePickerDateTimeSettings, "If you would like to use different date and time settings for the devices then c" +
        "hange it here.");
            // 
            // lblDateTimeSettings
            // 
            this.lblDateTimeSettings.AutoSize = true;
            this.lblDateTimeSettings.Location = new System.Drawing.Point(14, 191);
            this.lblDateTimeSettings.Name = "lblDateTimeSettings";
            this.lblDateTimeSettings.Size = new System.Drawing.Size(77, 13);
            this.lblDateTimeSettings.TabIndex = 21;
            this.lblDateTimeSettings.Text = "Date and Time";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnConfigure);
            this.groupBox1.Location = new System.Drawing.Point(19, 424);
            this.groupBox1.MaximumSize = new System.Drawing.Size(500, 150);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(490, 54);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Advanced Settings";
            // 
            // btnConfigure
            // 
            this.btnConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigure.Location = new System.Drawing.Point(13, 52);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(116, 23);
            this.btnConfigure.TabIndex = 20;
            this.btnConfigure.Text = "Configure...";
            this.tooltipNode.SetToolTip(this.btnConfigure, "Configure the Advance Settings");
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // cmbCountry
            // 
            this.cmbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Location = new System.Drawing.Point(163, 116);
            this.cmbCountry.MaximumSize = new System.Drawing.Size(350, 0);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(340, 21);
            this.cmbCountry.TabIndex = 7;
            this.cmbCountry.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Location = new System.Drawing.Point(16, 53);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(41, 13);
            this.lblRegion.TabIndex = 0;
            this.lblRegion.Text = "Region";
            this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRegion
            // 
            this.txtRegion.BackColor = System.Drawing.SystemColors.Control;
            this.txtRegion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRegion.Location = new System.Drawing.Point(163, 53);
            this.txtRegion.Name = "txtRegion";
            this.txtRegion.ReadOnly = true;
            this.txtRegion.Size = new System.Drawing.Size(193, 13);
            this.txtRegion.TabIndex = 5;
            this.txtRegion.Text = "EU";
            this.txtRegion.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // lblNetworkID
            // 
            this.lblNetworkID.AutoSize = true;
            this.lblNetworkID.Location = new System.Drawing.Point(14, 86);
            this.lblNetworkID.Name = "lblNetworkID";
            this.lblNetworkID.Size = new System.Drawing.Size(61, 13);
            this.lblNetworkID.TabIndex = 2;
            this.lblNetworkID.Text = "Network ID";
            this.lblNetworkID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(16, 119);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(43, 13);
            this.lblCountry.TabIndex = 4;
            this.lblCountry.Text = "Country";
            this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSecurityKey
            // 
            this.lblSecurityKey.AutoSize = true;
            this.lblSecurityKey.Location = new System.Drawing.Point(14, 152);
            this.lblSecurityKey.Name = "lblSecurityKey";
            this.lblSecurityKey.Size = new System.Drawing.Size(66, 13);
            this.lblSecurityKey.TabIndex = 8;
            this.lblSecurityKey.Text = "Security Key";
            this.lblSecurityKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNetworkID
            // 
            this.txtNetworkID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNetworkID.Location = new System.Drawing.Point(163, 83);
            this.txtNetworkID.MaximumSize = new System.Drawing.Size(350, 40);
            this.txtNetworkID.Name = "txtNetworkID";
            this.txtNetworkID.ShortcutsEnabled = false;
            this.txtNetworkID.Size = new System.Drawing.Size(340, 20);
            this.txtNetworkID.TabIndex = 6;
            this.tooltipNode.SetToolTip(this.txtNetworkID, "Please enter the valid NetworkID (Range : 0 - 65535)");
            this.txtNetworkID.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            this.txtNetworkID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNetworkID_KeyPress);
            // 
            // lblNodeName
            // 
            this.lblNodeName.BackColor = System.Drawing.SystemColors.Highlight;
            this.lblNodeName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNodeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNodeName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblNodeName.Location = new System.Drawing.Point(0, 0);
            this.lblNodeName.Name = "lblNodeName";
            this.lblNodeName.Size = new System.Drawing.Size(578, 51);
            this.lblNodeName.TabIndex = 19;
            this.lblNodeName.Text = "Node Name - ";
            this.lblNodeName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(16, 59);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(73, 13);
            this.lblSerialNumber.TabIndex = 0;
            this.lblSerialNumber.Text = "Serial Number";
            this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNodeType
            // 
            this.lblNodeType.AutoSize = true;
            this.lblNodeType.Location = new System.Drawing.Point(16, 85);
            this.lblNodeType.Name = "lblNodeType";
            this.lblNodeType.Size = new System.Drawing.Size(68, 13);
            this.lblNodeType.TabIndex = 2;
            this.lblNodeType.Text = "Device Type";
            this.lblNodeType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNodeState
            // 
            this.lblNodeState.AutoSize = true;
            this.lblNodeState.Location = new System.Drawing.Point(17, 116);
            this.lblNodeState.Name = "lblNodeState";
            this.lblNodeState.Size = new System.Drawing.Size(69, 13);
            this.lblNodeState.TabIndex = 4;
            this.lblNodeState.Text = "Device State";
            this.lblNodeState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSerialNumber.BackColor = System.Drawing.SystemColors.Control;
            this.txtSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSerialNumber.Location = new System.Drawing.Point(164, 59);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(246, 13);
            this.txtSerialNumber.TabIndex = 1;
            this.txtSerialNumber.Text = "-";
            // 
            // txtNodeType
            // 
            this.txtNodeType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNodeType.BackColor = System.Drawing.SystemColors.Control;
            this.txtNodeType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNodeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNodeType.Location = new System.Drawing.Point(164, 85);
            this.txtNodeType.Name = "txtNodeType";
            this.txtNodeType.ReadOnly = true;
            this.txtNodeType.Size = new System.Drawing.Size(246, 13);
            this.txtNodeType.TabIndex = 2;
            this.txtNodeType.Text = "-";
            // 
            // txtNodeState
            // 
            this.txtNodeState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNodeState.BackColor = System.Drawing.SystemColors.Control;
            this.txtNodeState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtNodeState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNodeState.Location = new System.Drawing.Point(164, 116);
            this.txtNodeState.Name = "txtNodeState";
            this.txtNodeState.ReadOnly = true;
            this.txtNodeState.Size = new System.Drawing.Size(246, 13);
            this.txtNodeState.TabIndex = 3;
            this.txtNodeState.Text = "-";
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(503, 170);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 21;
            this.btnEdit.Text = "&Edit";
            this.tooltipNode.SetToolTip(this.btnEdit, "Edit the current device to make the changes.");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDiscard
            // 
            this.btnDiscard.Location = new System.Drawing.Point(503, 112);
            this.btnDiscard.Name = "btnDiscard";
            this.btnDiscard.Size = new System.Drawing.Size(75, 23);
            this.btnDiscard.TabIndex = 25;
            this.btnDiscard.Text = "&Discard";
            this.tooltipNode.SetToolTip(this.btnDiscard, "Discard the changes for the current device.");
            this.btnDiscard.UseVisualStyleBackColor = true;
            this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(503, 187);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 24;
            this.btnApply.Text = "Save &Profile";
            this.tooltipNode.SetToolTip(this.btnApply, "Apply the changes for the current device.");
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnAutoGenerate
            // 
            this.btnAutoGenerate.Location = new System.Drawing.Point(464, 141);
            this.btnAutoGenerate.Name = "btnAutoGenerate";
            this.btnAutoGenerate.Size = new System.Drawing.Size(75, 23);
            this.btnAutoGenerate.TabIndex = 4;
            this.btnAutoGenerate.Text = "Generate";
            this.tooltipNode.SetToolTip(this.btnAutoGenerate, "Generates a random security key");
            this.btnAutoGenerate.UseVisualStyleBackColor = true;
            this.btnAutoGenerate.Click += new System.EventHandler(this.btnAutoGenerate_Click);
            // 
            // tooltipNode
            // 
            this.tooltipNode.AutoPopDelay = 5000;
            this.tooltipNode.InitialDelay = 100;
            this.tooltipNode.IsBalloon = true;
            this.tooltipNode.ReshowDelay = 100;
            // 
            // lblOEMID
            // 
            this.lblOEMID.AutoSize = true;
            this.lblOEMID.Location = new System.Drawing.Point(16, 35);
            this.lblOEMID.Name = "lblOEMID";
            this.lblOEMID.Size = new System.Drawing.Size(42, 13);
            this.lblOEMID.TabIndex = 20;
            this.lblOEMID.Text = "OEMID";
            // 
            // txtOEMID
            // 
            this.txtOEMID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOEMID.BackColor = System.Drawing.SystemColors.Control;
            this.txtOEMID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOEMID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOEMID.Location = new System.Drawing.Point(164, 35);
            this.txtOEMID.Name = "txtOEMID";
            this.txtOEMID.ReadOnly = true;
            this.txtOEMID.Size = new System.Drawing.Size(246, 13);
            this.txtOEMID.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtOEMID);
            this.groupBox2.Controls.Add(this.lblOEMID);
            this.groupBox2.Controls.Add(this.txtNodeState);
            this.groupBox2.Controls.Add(this.txtNodeType);
            this.groupBox2.Controls.Add(this.txtSerialNumber);
            this.groupBox2.Controls.Add(this.lblNodeState);
            this.groupBox2.Controls.Add(this.lblNodeType);
            this.groupBox2.Controls.Add(this.lblSerialNumber);
            this.groupBox2.Location = new System.Drawing.Point(15, 63);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(432, 194);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Node Properties";
            // 
            // NodeProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.btnAutoGenerate);
            this.Controls.Add(this.btnDiscard);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRetrieve);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.gbNodeInformation);
            this.Controls.Add(this.lblNodeName);
            this.Controls.Add(this.groupBox2);
            this.Name = "NodeProperty";
            this.Size = new System.Drawing.Size(561, 660);
            this.gbNodeInformation.ResumeLayout(false);
            this.gbNodeInformation.PerformLayout();
            this.groupBoxDayLightSavingsEnableDisable.ResumeLayout(false);
            this.groupBoxDayLightSavingsEnableDisable.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MaskedTextBox txtSecurityKey;
        private System.Windows.Forms.Button btnRetrieve;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.GroupBox gbNodeInformation;
        private System.Windows.Forms.TextBox txtNetworkID;
        private System.Windows.Forms.Label lblSecurityKey;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblNetworkID;
        private System.Windows.Forms.Label lblRegion;
        private System.Windows.Forms.TextBox txtRegion;
        private System.Windows.Forms.Label lblNodeName;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblNodeType;
        private System.Windows.Forms.Label lblNodeState;
        private System.Windows.Forms.TextBox txtSerialNumber;
        private System.Windows.Forms.TextBox txtNodeType;
        private System.Windows.Forms.TextBox txtNodeState;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ComboBox cmbCountry;
        private System.Windows.Forms.Button btnDiscard;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnAutoGenerate;
        private System.Windows.Forms.ToolTip tooltipNode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Label lblOEMID;
        private System.Windows.Forms.TextBox txtOEMID;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateTimeSettings;
        private System.Windows.Forms.Label lblDateTimeSettings;
        private System.Windows.Forms.ComboBox comboBoxMeshNetworkType;
        private System.Windows.Forms.Label labelMeshNetworkType;
        private System.Windows.Forms.Label labelDayLightSavings;
        private System.Windows.Forms.GroupBox groupBoxDayLightSavingsEnableDisable;
        private System.Windows.Forms.RadioButton radioButtonDLDisable;
        private System.Windows.Forms.RadioButton radioButtonDLEnable;
        private System.Windows.Forms.Label labelFirePanelBrand;
        private System.Windows.Forms.ComboBox comboBoxFirePanelBrand;
        private System.Windows.Forms.Label labelEndMonth;
        private System.Windows.Forms.Label labelStartMonth;
        private System.Windows.Forms.Label labelEndWeek;
        private System.Windows.Forms.Label labelStartWeek;
        private System.Windows.Forms.DateTimePicker dateTimePickerOnlyTime;
        private System.Windows.Forms.ComboBox cmbPanelType;
        private System.Windows.Forms.Label lblPanelType;
        private System.Windows.Forms.ComboBox textBoxStartWeek;
        private System.Windows.Forms.ComboBox textBoxEndWeek;
        private System.Windows.Forms.ComboBox textBoxEndMonth;
        private System.Windows.Forms.ComboBox textBoxStartMonth;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
