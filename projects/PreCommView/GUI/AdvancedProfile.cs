/*
 * Shows a dialog that lists the configured frequencies as tickable rows and the configured
 * advanced precom profiles, and returns the chosen profile and frequency list through two
 * properties. The constructor fills both lists from the configuration manager and ticks frequency
 * rows from PreCommPlugin.bChannelList, falling back to a fixed default set. OnShown then syncs
 * the select-all box, selects the matching profile row and removes the Advanced tab. The frequency
 * list and the select-all box are both disabled, so the ticks the constructor sets are the ones
 * the user sees. OK copies the ticked rows into the shared frequency list, while Close returns OK
 * without copying.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using static Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration;
using System.Drawing;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// This is Adavance profile form. Advance profile form is use to display all the Advance specification from Configuration file. Advance profile can be selected from combo box and Specific profile from Advance Specification can be
    /// selected form List.
    /// </summary>
    public class AdvancedProfile : Form
    {
        /// <summary>
        /// These buttons are hidden but are still registered as the form's AcceptButton and
        /// CancelButton.
        /// </summary>
        private Button btnOK;
        private Button btnCancel;

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and
            // base.Dispose releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.listAdvancedItems = new System.Windows.Forms.ListView();
            this.colDeviceNo = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkbxSelectAll = new System.Windows.Forms.CheckBox();
            this.listFrequency = new System.Windows.Forms.ListView();
            this.colCheckbox = new System.Windows.Forms.ColumnHeader();
            this.colChannel = new System.Windows.Forms.ColumnHeader();
            this.colFrequency = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(19, 717);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 717);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            // 
            // listAdvancedItems
            // 
            this.listAdvancedItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDeviceNo});
            this.listAdvancedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAdvancedItems.FullRowSelect = true;
            this.listAdvancedItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listAdvancedItems.HideSelection = false;
            this.listAdvancedItems.Location = new System.Drawing.Point(3, 3);
            this.listAdvancedItems.MultiSelect = false;
            this.listAdvancedItems.Name = "listAdvancedItems";
            this.listAdvancedItems.Size = new System.Drawing.Size(410, 666);
            this.listAdvancedItems.TabIndex = 0;
            this.listAdvancedItems.UseCompatibleStateImageBehavior = false;
            this.listAdvancedItems.View = System.Windows.Forms.View.Details;
            this.listAdvancedItems.SelectedIndexChanged += new System.EventHandler(this.listAdvancedItems_SelectedIndexChanged);
            this.listAdvancedItems.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listAdvancedItems_ColumnWidthChanging);
            // 
            // colDeviceNo
            // 
            this.colDeviceNo.Text = "Max Device Capacity";
            this.colDeviceNo.Width = 117;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(424, 698);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkbxSelectAll);
            this.tabPage1.Controls.Add(this.listFrequency);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(416, 672);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Frequencies";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // chkbxSelectAll
            // 
            this.chkbxSelectAll.AutoSize = true;
            this.chkbxSelectAll.Location = new System.Drawing.Point(11, 7);
            this.chkbxSelectAll.Name = "chkbxSelectAll";
            this.chkbxSelectAll.Size = new System.Drawing.Size(15, 14);
            this.chkbxSelectAll.TabIndex = 3;
            this.chkbxSelectAll.UseVisualStyleBackColor = true;
            this.chkbxSelectAll.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // listFrequency
            // 
            this.listFrequency.CheckBoxes = true;
            this.listFrequency.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCheckbox,
            this.colChannel,
            this.colFrequency});
            this.listFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFrequency.Enabled = false;
            this.listFrequency.Location = new System.Drawing.Point(3, 3);
            this.listFrequency.Name = "listFrequency";
            this.listFrequency.Size = new System.Drawing.Size(410, 666);
            this.listFrequency.TabIndex = 2;
            this.listFrequency.UseCompatibleStateImageBehavior = false;
            this.listFrequency.View = System.Windows.Forms.View.Details;
            this.listFrequency.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listFrequency_ColumnWidthChanging);
            // 
            // colCheckbox
            // 
            this.colCheckbox.Text = "";
            this.colCheckbox.Width = 24;
            // 
            // colChannel
            // 
            this.colChannel.Text = "List of Channels";
            this.colChannel.Width = 139;
            // 
            // colFrequency
            // 
            this.colFrequency.Text = "Frequency (MHz)";
            this.colFrequency.Width = 225;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listAdvancedItems);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(416, 672);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Advanced";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Enter += new System.EventHandler(this.tabPage2_Enter);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(331, 714);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(100, 25);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // AdvancedProfile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(448, 752);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedProfile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Advanced Profile";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region UI Controls

        private ListView listAdvancedItems;
        private ColumnHeader colDeviceNo;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private CheckBox chkbxSelectAll;
        private ListView listFrequency;
        private ColumnHeader colCheckbox;
        private ColumnHeader colChannel;
        private ColumnHeader colFrequency;
        private Button buttonClose;

        #endregion
        #region Public Properties
       
        #region SelectedAdvProfile
        /// <summary>
        /// Returns selected precom probe profile.
        /// </summary>
        public AdvancedPrecomDetails SelectedAdvProfile
        {
            // Returns the profile passed to the constructor; nothing in the dialog replaces it,
            // and the list selection only highlights it.
            get { return m_objselectedAdvProfile; }
        }
        #endregion

        #region SelectedFrequency
        /// <summary>
        /// Returns selected frequency from frequencies list.
        /// </summary>
        public List<Frequency> SelectedFrequency
        {
            // This is the same list object the constructor received, unless OnShown swapped in the
            // default list because it was null or empty; btnOK_Click clears and refills it in
            // place.
            get { return m_objSelectedFrequency; }
        }
        #endregion

        #endregion
        #region Private Members
         
        private System.ComponentModel.IContainer components = null;
        private AdvancedPrecomDetails m_objselectedAdvProfile;
        private List<Frequency> m_objSelectedFrequency = null;
        /// <summary>
        /// Only checkBox1_CheckedChanged reads this flag, and it acts only while the flag is true;
        /// nothing in this class sets it false.
        /// </summary>
        private bool isChecked = true;
       
        /// <summary>
        /// Only the constructor's default-selection pass uses these values, and it compares them
        /// against row positions, not against channel names.
        /// </summary>
        private int[] iArrUntickedRows = new int[] { 4, 7, 10, 13, 16, 21, 25, 28, 31, 34 };

        #endregion
        #region Public methods

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="advprofile">Selected AdvanceItem from configuration file.</param>
        /// <param name="freqchannel">List of frequency </param>
        /// <param name="IconfigMgr">Configuration manager</param>
        public AdvancedProfile(AdvancedPrecomDetails advprofile, List<Frequency> freqchannel, IConfigManager IconfigMgr)
        {
            InitializeComponent();
            m_objselectedAdvProfile = advprofile;
            m_objSelectedFrequency = freqchannel;

            // Each profile row shows its device count and keeps the whole AdvancedPrecomDetails in
            // Tag, so OnShown can match it with Equals.
            if (IconfigMgr.ConfigurationDetails.lstAdvancePreComSpecification != null)
            {
                List<AdvancedPrecomDetails> lstAdvancedDetails = IconfigMgr.ConfigurationDetails.lstAdvancePreComSpecification;
                foreach (AdvancedPrecomDetails advanceDetails in lstAdvancedDetails)
                {
                    ListViewItem lvItem = new ListViewItem();
                    lvItem.Text = advanceDetails.iNumberofDevice.ToString();
                    lvItem.Tag = advanceDetails;
                    listAdvancedItems.Items.Add(lvItem);
                }
            }
            // Column 0 text stays empty so the row's checkbox sits alone there, and Tag holds the
            // Frequency that btnOK_Click collects.
            if (IconfigMgr.ConfigurationDetails.lstFrequencies != null)
            {
                List<Frequency> lstFrequenciesDetails = IconfigMgr.ConfigurationDetails.lstFrequencies;
                foreach (Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency frequency in lstFrequenciesDetails)
                {
                    ListViewItem lvItem = new ListViewItem();
                    lvItem.SubItems.Add("Channel " + frequency.ChannelName.ToString());
                    lvItem.SubItems.Add(frequency.FreqValue.ToString());
                    lvItem.Tag = frequency;
                    listFrequency.Items.Add(lvItem);
                }
            }
            
            // Flags in bChannelList map to rows by position in configuration order and are applied
            // only when exactly 36 flags exist; otherwise rows keep ListView's default unticked
            // state. For example, if only the first 5 flags are true, 5 rows are ticked,
            // Checkedcount ends at 5, and the pass below leaves them as they are.
            int index = 0;
            int Checkedcount = 0;
            foreach (ListViewItem objListItem in listFrequency.Items)
            {
                if ((PreCommPlugin.bChannelList.Count == 36))
                {
                    if (PreCommPlugin.bChannelList[index])
                    {
                        objListItem.Checked = true;
                        Checkedcount++;
                    }
                    else
                    {
                        objListItem.Checked = false;
                    }
                }
                index++;
            }
            // Row positions in iArrUntickedRows are 1-based, so counting restarts at 1 here rather
            // than 0.
            index = 1;
            // When all 36 flags were ticked, or no flags exist, the default set is applied instead:
            // every row ticked but the rows listed in iArrUntickedRows. With 36 rows, 10 rows are
            // unticked and 26 stay ticked.
            if ((Checkedcount == 36) || (PreCommPlugin.bChannelList.Count == 0))
            {
                foreach (ListViewItem objItem in listFrequency.Items)
                {
                    objItem.Checked = true;
                    for (int i = 0; i < iArrUntickedRows.Length; i++)
                    {
                        if (iArrUntickedRows[i] == index)
                        {
                            objItem.Checked = false;
                        }
                    }
                    index++;
                }
            }

            // Stops the user from changing ticks, so only the constructor's choices are shown.
            listFrequency.Enabled = false;
          
        }
        #endregion

        #endregion
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            foreach (ListViewItem lvItem in listFrequency.Items)
            {
                Frequency freq = (Frequency)lvItem.Tag;
                // This check sits inside the loop, so the default list is built only when at least
                // one frequency row exists.
                if (m_objSelectedFrequency == null || m_objSelectedFrequency.Count == 0)
                {
                    m_objSelectedFrequency = Frequency.GetFrequencyList(PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies);
                }
                foreach (Frequency TempFreq in m_objSelectedFrequency)
                {
                    if (freq.Equals(TempFreq))
                    {
                    }
                }
            }
            // Setting Checked raises checkBox1_CheckedChanged only on a real change. Because the
            // box starts unchecked, it fires only when every row is ticked, and then it re-ticks
            // rows that are already ticked, so the rows stay as the constructor left them.
            chkbxSelectAll.Enabled = false;
            if (listFrequency.CheckedItems.Count == listFrequency.Items.Count)
            {
                chkbxSelectAll.Checked = true;
            }
            else
            {
                chkbxSelectAll.Checked = false;
            }
			// Here Freq settings are not applicable for Honeyview loaded profile 
            if ((ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW || ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION) && ToolGlobals.enumNavigatedFromWhichConfigButtonClick == NavigatedFromWhichConfigButtonClick.NODE_PAGE)
            {
                listFrequency.Enabled = false;
            }
            // The match relies on AdvancedPrecomDetails.Equals. If several rows match, each is
            // selected in turn, and with MultiSelect off the last one stays selected.
            foreach (ListViewItem lvItem in listAdvancedItems.Items)
            {
                AdvancedPrecomDetails AdvItem = (AdvancedPrecomDetails)lvItem.Tag;
                if (AdvItem.Equals(m_objselectedAdvProfile))
                {
                    listAdvancedItems.Items[lvItem.Index].Selected = true;
                    listAdvancedItems.EnsureVisible(lvItem.Index);
                }
            }
            // The Frequencies tab is brought to the front before the Advanced tab is removed, so
            // only Frequencies remains visible.
            tabControl1.SelectedTab = tabPage1;
            if (tabControl1.TabPages.Count > 1)
            {
                tabControl1.TabPages.RemoveAt(1);
            }
        }

        /// <summary>
        /// Click event of OK button.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // At least one row must be ticked; otherwise the dialog stays open and switches to the
            // Frequencies tab.
            bool SelectedListFrequency = false;
            foreach (ListViewItem listViewItem in listFrequency.Items)
            {

                if (listViewItem.Checked)
                {
                  SelectedListFrequency = true;
                }
            }
            if (!SelectedListFrequency)
            {
                MessageBox.Show(this, PopupMessages.S_SELECTFREQUENCY, ControlStrings.MESHWIRELESSTOOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                tabControl1.SelectedTab = tabPage1;
            }
            else
            {
                // Clears the list object itself, so anything holding the same reference sees the
                // new contents: the ticked rows' Frequency tags, in row order.
                m_objSelectedFrequency.Clear();
                foreach (ListViewItem objListItem in listFrequency.CheckedItems)
                {
                    m_objSelectedFrequency.Add((Frequency)objListItem.Tag);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// TabPage2 Entered event.
        /// </summary>
        private void tabPage2_Enter(object sender, EventArgs e)
        {
            // Gives the profile list keyboard focus when its tab is entered.
            listAdvancedItems.Select();
        }

        /// <summary>
        /// Changed event of SelectAll checkbox. When user check or uncheck check box then frequency will be selected or unselect depends  on checked state of select all check box.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Every row takes on the box's new state, overwriting any per-row ticks.
            if (isChecked)
            {
                if (chkbxSelectAll.Checked == false)
                {
                    foreach (ListViewItem item in listFrequency.Items)
                    {
                        item.Checked = false;
                    }
                }
                else if (chkbxSelectAll.Checked == true)
                {
                    foreach (ListViewItem item in listFrequency.Items)
                    {
                        item.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Width changed event of Frequency.
        /// </summary>
        private void listFrequency_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // dont allow to resize any column....                                
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                // Restoring the current width and cancelling the event keeps these columns at
                // their designer widths.
                e.NewWidth = listFrequency.Columns[e.ColumnIndex].Width;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Width changed event of Adavancedlist
        /// </summary>
        private void listAdvancedItems_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // dont allow to resize any column....                                
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                // The advanced list has only column 0, so the other two indices never match here.
                e.NewWidth = listAdvancedItems.Columns[e.ColumnIndex].Width;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// SelectedIndexChanged event.
        /// </summary>
        private void listAdvancedItems_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Close button click event.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes with OK without reading the ticks, so SelectedFrequency keeps whatever list
            // it held before, unlike btnOK_Click.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }



    }
}
