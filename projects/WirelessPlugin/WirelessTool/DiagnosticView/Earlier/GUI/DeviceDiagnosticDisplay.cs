/*
 * Shows a read-only two-column grid of a device's diagnostic attributes, with labels in the first
 * column and values from the public dManager in the second, so a caller sets dManager before the
 * form loads. On load the form first adds 27 rows and writes the fixed labels, then writes the
 * values in the same row order, so the two fill methods must stay aligned row for row. Neighbour
 * rows whose value matches ControlStrings.INVALID_ID get a placeholder and are hidden. Either fill
 * method returns -1 on any exception, which stops loading, leaves the grid partly filled and the
 * form not topmost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Business;
namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Class to Display the Wireless Battery and Status Details
    /// </summary>
    public class DeviceDiagnosticDisplay : Form
    {
        #region Values Constant and object declarations
        /// <summary>
        /// Battery Condition label
        /// </summary>
        private const string strBatteryCondition = "Battery Condition (Detector only)";
        /// <summary>
        /// Attribute Count
        /// </summary>
        private const int IBATTERYATTRIBUTESCOUNT = 27;
        /// <summary>
        /// Number of Battery
        /// </summary>
        private const int IBATTERYCOUNT = 4;
        /// <summary>
        /// Nb of Maximum Number of Neighbors
        /// </summary>
        private const int maxNUMBER_NEIGHBOR = 8;

        /// <summary>
        /// Deviced Diagnostic Manager to be displayed
        /// </summary>
        public DeviceDiagnosticManager dManager = new DeviceDiagnosticManager();

        private IContainer components = null;
        private DataGridView datagridViewDeviceAttributes;
        private Panel panel1;
        private Button btnClose;
        private DataGridViewTextBoxColumn colDeviceAttributes;
        private DataGridViewTextBoxColumn colDeviceAttributeValue;

        #endregion

        #region Constructor and overriden functions
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceDiagnosticDisplay()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: the grid fills the panel, users cannot add, delete or resize rows,
        /// and edits happen only from code. With AllowUserToAddRows false the grid has no blank
        /// new-row at the end, so the 27 rows added on load are its only rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.datagridViewDeviceAttributes = new DataGridView();
            this.panel1 = new Panel();
            this.btnClose = new Button();
            this.colDeviceAttributes = new DataGridViewTextBoxColumn();
            this.colDeviceAttributeValue = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.datagridViewDeviceAttributes)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // datagridViewDeviceAttributes
            // 
            this.datagridViewDeviceAttributes.AllowUserToAddRows = false;
            this.datagridViewDeviceAttributes.AllowUserToDeleteRows = false;
            this.datagridViewDeviceAttributes.AllowUserToResizeColumns = false;
            this.datagridViewDeviceAttributes.AllowUserToResizeRows = false;
            this.datagridViewDeviceAttributes.BackgroundColor = SystemColors.ButtonHighlight;
            this.datagridViewDeviceAttributes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridViewDeviceAttributes.Columns.AddRange(new DataGridViewColumn[] {
            this.colDeviceAttributes,
            this.colDeviceAttributeValue});
            this.datagridViewDeviceAttributes.Dock = DockStyle.Fill;
            this.datagridViewDeviceAttributes.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.datagridViewDeviceAttributes.Location = new Point(0, 0);
            this.datagridViewDeviceAttributes.MultiSelect = false;
            this.datagridViewDeviceAttributes.Name = "datagridViewDeviceAttributes";
            this.datagridViewDeviceAttributes.RowHeadersVisible = false;
            this.datagridViewDeviceAttributes.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.datagridViewDeviceAttributes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.datagridViewDeviceAttributes.Size = new Size(342, 352);
            this.datagridViewDeviceAttributes.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.AppWorkspace;
            this.panel1.Controls.Add(this.datagridViewDeviceAttributes);
            this.panel1.Location = new Point(21, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(342, 352);
            this.panel1.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(158, 382);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // colDeviceAttributes
            // 
            this.colDeviceAttributes.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDeviceAttributes.HeaderText = "Device Attribute";
            this.colDeviceAttributes.Name = "colDeviceAttributes";
            this.colDeviceAttributes.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colDeviceAttributeValue
            // 
            this.colDeviceAttributeValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDeviceAttributeValue.HeaderText = "Device Attribute Value";
            this.colDeviceAttributeValue.Name = "colDeviceAttributeValue";
            this.colDeviceAttributeValue.ReadOnly = true;
            this.colDeviceAttributeValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DeviceDiagnosticDisplay
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(390, 417);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceDiagnosticDisplay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Device Attributes";
            this.Load += new EventHandler(this.DeviceDiagnosticDisplay_Load);
            ((ISupportInitialize)(this.datagridViewDeviceAttributes)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Callback for Close button. Closes Form
        /// </summary>
        /// <param name="sender">Source for event</param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Form Controller functions
        /// <summary>
        /// Fills up Device Attributes
        /// </summary>
        /// <param name="dManagerToFill">Device Diagnostic Manager Instance from which Device Attribues are populated</param>
        /// <returns></returns>
        private int fillDeviceAttributes(DeviceDiagnosticManager dManagerToFill)
        {
            try
            {
                // Column 1 holds values and j is the row cursor, advanced after each write, so the
                // write order here must match the label order in fillGridWithStaticEntries.
                int iColumnWidthOffset = 1, j = 0;
                // Null is replaced with an empty string in dManager itself, so the ToString call
                // below does not throw.
                if (dManager.DeviceBattreyCondition == null)
                {
                    dManager.DeviceBattreyCondition = "";
                }
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManager.DeviceBattreyCondition.ToString();

                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.DeviceTamperFault.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.DeviceRadioFailFault.ToString();

                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.CheckSumStatus.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.ActiveCRCFailCount.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.NetworkCRCFailCount.ToString();
                // The count is stored as an int, not text, and does not bound the loop below,
                // which always reads 8 neighbours.
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.NumnberOfNeighbor;
                int i;
                // Each neighbour takes two rows, slot then RSSI, so neighbour i uses rows 7+2i and
                // 8+2i: i=0 gives rows 7 and 8, i=7 gives rows 21 and 22. Both lists need at least
                // 8 entries, otherwise indexing throws and the method returns -1.
                for (i = 0; i < maxNUMBER_NEIGHBOR; i++)
                {
                    datagridViewDeviceAttributes[iColumnWidthOffset, j].Value = dManagerToFill.DeviceNeighborSlotNumber[i];
                    // The check reads the value back from the cell as text; a match swaps in the
                    // placeholder and hides the whole row, label included.
                    if (datagridViewDeviceAttributes[iColumnWidthOffset, j].Value.ToString().Equals(ControlStrings.INVALID_ID))
                    {
                        datagridViewDeviceAttributes[iColumnWidthOffset, j].Value = ControlStrings.INVALID_DATA;
                        datagridViewDeviceAttributes.Rows[j].Visible = false;
                    }
                    j++;
                    datagridViewDeviceAttributes[iColumnWidthOffset, j].Value = dManagerToFill.DeviceNeighborRSSIMAP[i];
                    if (datagridViewDeviceAttributes[iColumnWidthOffset, j].Value.ToString().Equals(ControlStrings.INVALID_ID))
                    {
                        datagridViewDeviceAttributes[iColumnWidthOffset, j].Value = ControlStrings.INVALID_RSSI;
                        datagridViewDeviceAttributes.Rows[j].Visible = false;
                    }
                    j++;
                }
                // After the 8 neighbours j is 23, so these four values land in rows 23 to 26, the
                // last of the 27 rows.
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.BatteryLife.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.DeviceFirmwareVersion.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.RetransmissionCount.ToString();
                datagridViewDeviceAttributes[iColumnWidthOffset, j++].Value = dManagerToFill.DeviceDebugInformation.ToString();


                return 0;
            }
            catch (Exception)
            {
                // Any exception, such as a missing list entry, ends the fill early; rows written
                // before it keep their values.
                return -1;
            }
        }
        /// <summary>
        /// Fills up the Grid with static Entries for Attribute Column
        /// </summary>
        /// <param name="iDeviceRRSIMap">RSSI value</param>
        /// <returns></returns>
        private int fillGridWithStaticEntries(int iDeviceRRSIMap)
        {
            try
            {
                int j = 0, k = 0;
                // Adds all 27 rows at once: 7 single rows, 8 neighbours times 2 rows, and 4
                // trailing rows. The value fill indexes these rows, so it has to run after this.
                datagridViewDeviceAttributes.Rows.Add(IBATTERYATTRIBUTESCOUNT);
                datagridViewDeviceAttributes[k, j++].Value = strBatteryCondition;

                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.DEVICE_TAMPER_FAULT;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.DEVICE_RADIO_FAULT;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.CHECK_SUM_STATUS;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.ACTIVE_CRC_FAIL_COUNT;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.NETWORK_CRC_FAIL_COUNT;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.NUMBER_NEIGHBOR_RSSI_GATHERED;

                // Labels are numbered from 1 while the value loop reads the lists from 0, so the
                // row labelled 1 shows list entry 0. The char ' ' joins as text, giving
                // NEIGHBOR_SLOT, a space and the number.
                for (int i = 1; i < (maxNUMBER_NEIGHBOR + 1); i++)
                {
                    datagridViewDeviceAttributes[k, j++].Value = ControlStrings.NEIGHBOR_SLOT + ' ' + i.ToString();
                    datagridViewDeviceAttributes[k, j++].Value = ControlStrings.NEIGHBOR_RSSI + ' ' + i.ToString();
                }
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.BATTRY_LIFE;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.FIRMWARE_VERSION;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.RETRANSMISSION_COUNT;
                datagridViewDeviceAttributes[k, j++].Value = ControlStrings.DEBUG_INFO;
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Load callback used in initial Display 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceDiagnosticDisplay_Load(object sender, EventArgs e)
        {
            // The static fill must come first because it creates the rows the value fill writes
            // into; a -1 from either one stops loading here.
            int value = fillGridWithStaticEntries(dManager.NumnberOfNeighbor);
            if (value == -1) return;

            value = fillDeviceAttributes(dManager);
            if (value == -1) return;

            // Reached only when both fills succeed.
            this.TopMost = true;
        }
    }
}
