/*
 * Shows a list of history events in one read-only, filterable grid tab, and lets the user export
 * them to a file or save them into the active project's entity tree. The caller assigns
 * EventEntities and the framework fields, then calls Initialize to fetch the project and
 * status-bar managers. When the form is shown, or when ReInitialize is called, FillEventsList
 * flattens each event into an EventDataTable row, turns the rows into a DataTable by reflection
 * and binds it to the grid through a BindingSource. The grid's event handlers find the grid again
 * through GetCurrentDataGrid, which only knows the first tab. The Save button and the closing
 * prompt both write through SaveGatewayEventsToEntities, and the Save button's Enabled state
 * decides whether closing asks to save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Honeywell.WirelessTool.DiagnosticView.Business;
//using Honeywell.WirelessTool.DiagnosticView.AppFaultClass;
//using Honeywell.WirelessTool.DiagnosticView.EventManagement;
using System.Drawing;
using System.Reflection;
//using AdapterWrapper;
//using Honeywell.WirelessConfigTool.NetworkOver.GUI;
using System.Runtime.InteropServices;
//using Honeywell.WirelessTool.DiagnosticView.GUI;

using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;
namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    public class EventManagementDisplayForm : ToolFramework.CustomWindow
    {
        private const int iMaxTabGridCount = 1000;

        private System.ComponentModel.IContainer components = null;
        private Button btnClose;
        private TabControl tabCtrlEvents;
        private Button btnSave;
        private Button btnExport;
        private SaveFileDialog saveFileDialog1;
        private Label lblTotalRowsSummary;

        /// <summary>
        /// Source list for the grid, the export and the save; export and save use this whole list,
        /// not the rows left visible after filtering.
        /// </summary>
        private List<EventEntities> m_lstEventEntities;
        /// <summary>
        /// The close button clears this plugin's reference to the form, so it must be assigned
        /// before the user can click Close.
        /// </summary>
        public DiagnosticPlugin m_DiagPlugin;
        /// <summary>
        /// Number of rows built by the last FillEventsList; it is the total in the "showing x of y"
        /// label, and while it is 0 that label is not updated.
        /// </summary>
        private int iTotalCount;
        private BindingSource dataSource;

        /// <summary>
        /// Must be set before Initialize is called, since Initialize reads both managers through
        /// it.
        /// </summary>
        public ToolFramework.IToolInfrastructure m_objIToolInfrastructure = null;
        /// <summary>
        /// When null, saving is unavailable: the Save button is disabled and closing does not ask
        /// to save.
        /// </summary>
        public ToolFramework.IProjectMgr m_objIProjectMgr = null;
        public ToolFramework.IStatusbarMgr m_objIStatusMgr = null;
        /// <summary>
        /// SaveGatewayEventsToEntities looks up DiagnosticView/GatewayEvents under this root, while
        /// the closing handler reloads the same path under the active project.
        /// </summary>
        public ToolFramework.Entity m_objRootEntity = null;
        public bool bIsFaultCodes = false;
        /// <summary>
        /// Grid of the first tab, stored when GetNewDataGrid creates it; GetCurrentDataGrid returns
        /// it for index 0.
        /// </summary>
        private DataGridView dataGridViewTab1 = null;
        /// <summary>
        /// Field key whose value goes into its own column and is left out of the details text.
        /// </summary>
        private string DEVICE_SERIAL_NUMBER = ControlStrings.DEVICE_SERIAL_NUMBER;
        private string strMessage1 = ControlStrings.SUCCESSFULLY_SAVED;
        private string strMessage2 = ControlStrings.EXPORT_TO_EXCEL;
        private string DATAGRIDVIEW = ControlStrings.DATAGRIDVIEW;

        /// <summary>
        /// Only builds the controls; data and framework fields are assigned by the caller
        /// afterwards.
        /// </summary>
        public EventManagementDisplayForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or replaces the list reference itself; the grid only reflects a new list after
        /// Shown or ReInitialize runs FillEventsList.
        /// </summary>
        public List<EventEntities> EventEntities
        {
            get
            {
                return m_lstEventEntities;
            }
            set
            {
                m_lstEventEntities = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the tab control over most of the form, with Save, Export and Close anchored
        /// bottom-right and the row summary bottom-left. ControlBox is false, so the title bar has
        /// no buttons and the Close button is the usual way out.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.tabCtrlEvents = new System.Windows.Forms.TabControl();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lblTotalRowsSummary = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(529, 476);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tabCtrlEvents
            // 
            this.tabCtrlEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlEvents.Location = new System.Drawing.Point(12, 12);
            this.tabCtrlEvents.Name = "tabCtrlEvents";
            this.tabCtrlEvents.SelectedIndex = 0;
            this.tabCtrlEvents.Size = new System.Drawing.Size(596, 458);
            this.tabCtrlEvents.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(367, 476);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(448, 476);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "&Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblTotalRowsSummary
            // 
            this.lblTotalRowsSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRowsSummary.AutoSize = true;
            this.lblTotalRowsSummary.Location = new System.Drawing.Point(12, 477);
            this.lblTotalRowsSummary.Name = "lblTotalRowsSummary";
            this.lblTotalRowsSummary.Size = new System.Drawing.Size(0, 13);
            this.lblTotalRowsSummary.TabIndex = 6;
            // 
            // EventManagementDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 502);
            this.ControlBox = false;
            this.Controls.Add(this.lblTotalRowsSummary);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabCtrlEvents);
            this.Controls.Add(this.btnClose);
            this.Name = "EventManagementDisplayForm";
            this.Text = "Event Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventManagementDisplayForm_FormClosing);
            this.Shown += new System.EventHandler(this.EventManagementDisplayForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Call after m_objIToolInfrastructure is set and before the form is shown, because the
        /// Save button and the closing prompt depend on m_objIProjectMgr.
        /// </summary>
        public void Initialize()
        {
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIStatusMgr = m_objIToolInfrastructure.GetIMainFrame().GetIStatusbarMgr();
        }

        void FillEventsList()
        {
            // Replaced by the "showing x of y" text in dataGridView_DataBindingComplete once
            // binding finishes.
            lblTotalRowsSummary.Text = ControlStrings.LOADING_PLEASE_WAIT;
            List<EventEntities> lstEveEntities = m_lstEventEntities;

            List<EventDataTable> lstDataTable = new List<EventDataTable>();
            int nIndex = 0;
            int nSerialNo = 0;
            // Reuses a grid already on tab 0 if there is one, otherwise creates one; the tab pages
            // are cleared and rebuilt below, and the grid is placed back on the new page.
            DataGridView dataGridView_Tab = GetNewDataGrid(nIndex);

            if (lstEveEntities != null && lstEveEntities.Count > 0)
            {
                foreach (EventEntities eventEntityRecord in lstEveEntities)
                {
                    // Serial numbers start at 1 and follow list order, so the third event gets 3;
                    // they are not event IDs.
                    nSerialNo++;
                    EventDataTable tableEntry = new EventDataTable();
                    tableEntry.SerialNumber = nSerialNo;
                    tableEntry.EventName = eventEntityRecord.EventName;
                    tableEntry.EventTime = eventEntityRecord.TimeStamp;

                    StringBuilder sb = new StringBuilder();
                    // Each field except the device serial number becomes one "key: value" line.
                    // For fields A=1, B=2 and the serial key, the details text is "A: 1\nB: 2"
                    // once the trailing newline is trimmed.
                    if (eventEntityRecord.Fields != null && eventEntityRecord.Fields.Count > 0)
                    {
                        foreach (string strKey in eventEntityRecord.Fields.Keys)
                        {
                            if (strKey == DEVICE_SERIAL_NUMBER)
                                continue;
                            sb.Append(strKey + ": " + eventEntityRecord.Fields[strKey] + '\n');
                        }
                    }
                    // Empty string when the event has no device serial number field.
                    tableEntry.EventSerialNumber = !eventEntityRecord.Fields.ContainsKey(DEVICE_SERIAL_NUMBER) ? string.Empty : eventEntityRecord.Fields[DEVICE_SERIAL_NUMBER];
                    tableEntry.EventDetails = sb.ToString().TrimEnd('\n');
                    lstDataTable.Add(tableEntry);
                }
            }
            else
            {
                lblTotalRowsSummary.Text = ControlStrings.NO_HISTORY;
            }
            // GetDataTable reads the first element to find its columns, so this relies on the
            // callers, which only run FillEventsList with a non-empty list.
            DataTable dt = GetDataTable(lstDataTable);
            iTotalCount = nSerialNo;
            // Binding raises DataBindingComplete, which fills in the summary label and the Export
            // button state.
            dataSource = new BindingSource(dt, null);
            dataGridView_Tab.DataSource = dataSource;

            tabCtrlEvents.Visible = false;
            if (tabCtrlEvents != null)
            {
                if (tabCtrlEvents.TabPages != null)
                    tabCtrlEvents.TabPages.Clear();

                // Only one page is created, and only index 0 is known to GetCurrentDataGrid.
                tabCtrlEvents.TabPages.Add(ControlStrings.HISTORY_EVENTS);
                tabCtrlEvents.TabPages[0].Controls.Add(dataGridView_Tab);
            }
            tabCtrlEvents.Visible = true;
            // Clears the first cell's selection so no row shows as highlighted when the form
            // opens.
            if (dataGridView_Tab != null && dataGridView_Tab.Rows != null && dataGridView_Tab.Rows.Count > 0)
                dataGridView_Tab[0, 0].Selected = false;
        }

        /// <summary>
        /// Builds one column per public property of the row type, in property order. SerialNumber
        /// is typed int, EventTime DateTime, and every other property string, EventDetails
        /// included. Row values are copied by reflection.
        /// </summary>
        DataTable GetDataTable(List<EventDataTable> lst)
        {
            DataTable dt = new DataTable();
            // The column set comes from the first element's runtime type.
            Type t = lst[0].GetType();
            PropertyInfo[] pi = t.GetProperties();
            if (pi != null && pi.Length > 0)
            {
                foreach (PropertyInfo p in pi)
                {
                    Type ColType = typeof(string);
                    switch (p.Name)
                    {
                        case "SerialNumber":
                            ColType = typeof(int);
                            break;
                        case "EventName":
                            ColType = typeof(string);
                            break;
                        case "EventTime":
                            ColType = typeof(DateTime);
                            break;
                        case "EventSerialNumber":
                            ColType = typeof(string);
                            break;
                        default:
                            break;
                    }
                    dt.Columns.Add(p.Name, ColType);
                }
            }
            if (lst != null && lst.Count > 0)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    // For each row, value x is read from the property named like column x, so the
                    // values line up with the column order set above.
                    Type tm = lst[0].GetType();
                    object[] obj = new object[tm.GetProperties().Length];
                    for (int x = 0; x < tm.GetProperties().Length; x++)
                    {
                        PropertyInfo prop = tm.GetProperty(dt.Columns[x].ColumnName);
                        obj[x] = prop.GetValue(lst[i], null);
                    }
                    dt.Rows.Add(obj);
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns the grid already on tab page tabId, or the last one if there are several.
        /// Otherwise it builds a new configured grid, and for tab 0 it also stores that grid in
        /// dataGridViewTab1.
        /// </summary>
        private DataGridView GetNewDataGrid(int tabId)
        {
            Control ctrl = null;
            if (tabCtrlEvents.TabPages.Count > 0 && tabCtrlEvents.TabPages[tabId] != null && tabCtrlEvents.TabPages[tabId].Controls.Count > 0)
            {
                foreach (Control child in tabCtrlEvents.TabPages[tabId].Controls)
                {
                    if (child is DataGridView)
                    {
                        ctrl = child; // It has to be only one grid in one tab!
                    }
                }
            }
            if (ctrl != null && ctrl is DataGridView)
            {
                return ctrl as DataGridView;
            }
            else
            {
                // The new grid is read-only, single-select and has no row headers, and it fills
                // the tab.
                DataGridView newDataGrid = new DataGridView();
                newDataGrid.AllowDrop = false;
                newDataGrid.AllowUserToAddRows = false;
                newDataGrid.AllowUserToDeleteRows = false;
                newDataGrid.AllowUserToOrderColumns = false;
                newDataGrid.AllowUserToResizeColumns = false;
                newDataGrid.AllowUserToResizeRows = false;
                newDataGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.AliceBlue;
                newDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                newDataGrid.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                newDataGrid.Dock = DockStyle.Fill;
                newDataGrid.Name = DATAGRIDVIEW + tabId;
                newDataGrid.ReadOnly = true;
                newDataGrid.RowHeadersVisible = false;
                newDataGrid.MultiSelect = false;
                // The handlers wired here cover custom sorting, column setup when the binding
                // context changes, opening the filter drop-down with Alt+Up/Down, and the summary
                // after binding.
                newDataGrid.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView_SortCompare);
                newDataGrid.BackgroundColor = Color.White;
                newDataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                newDataGrid.BindingContextChanged += new EventHandler(dataGridView_BindingContextChanged);
                newDataGrid.KeyDown += new KeyEventHandler(dataGridView_KeyDown);
                newDataGrid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dataGridView_DataBindingComplete);
                switch (tabId + 1)
                {
                    case 1:
                        dataGridViewTab1 = newDataGrid;
                        return dataGridViewTab1;

                    default:
                        break;
                }
                return newDataGrid;
            }
        }

        /// <summary>
        /// Replaces the grid's default comparison with CompareEx on the two cells' text; when there
        /// is no current grid the event is left unhandled and the default sort applies.
        /// </summary>
        private void dataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            DataGridView dataGridView_Active = GetCurrentDataGrid();
            if (dataGridView_Active == null)
                return;
            e.SortResult = CompareEx(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Compares in stages. If both values parse as dates they are ordered by time, and if both
        /// parse as ints they are ordered numerically. Otherwise they fall back to culture-aware
        /// string order. A mix of kinds returns -1, and any exception yields 0.
        /// </summary>
        private int CompareEx(object s1, object s2)
        {
            int nCompare = 0;
            try
            {
                string s1_val = Convert.ToString(s1);
                string s2_val = Convert.ToString(s2);
                if (s1 == s2)
                    return 0;
                // dtTest and a are only parse probes; their values are discarded and the strings
                // are parsed again below.
                DateTime dtTest;
                bool bIsLeftDate = DateTime.TryParse(s1_val, out dtTest);
                bool bIsRightDate = DateTime.TryParse(s2_val, out dtTest);
                int a;
                bool bIsLeftInt = int.TryParse(s1_val, out a);
                bool bIsRightInt = int.TryParse(s2_val, out a);
                if (bIsLeftDate && bIsRightDate)
                {
                    if (DateTime.Parse(s1_val) > DateTime.Parse(s2_val))
                        return 1;
                    else if (DateTime.Parse(s1_val) < DateTime.Parse(s2_val))
                        return -1;
                    else
                        return 0;
                }
                if (bIsLeftDate && !bIsRightDate)
                {
                    return -1;
                }
                if (!bIsLeftDate && bIsRightDate)
                {
                    return -1;
                }
                // If neither "12" nor "100" parses as a date, they compare as numbers here, so 12
                // sorts before 100, whereas string order would put "100" first.
                if (bIsLeftInt && bIsRightInt)
                {
                    if (double.Parse(s1_val) > double.Parse(s2_val))
                        return 1;
                    else if (double.Parse(s1_val) < double.Parse(s2_val))
                        return -1;
                    else
                        return 0;
                }
                if (bIsLeftInt && !bIsRightInt)
                {
                    return -1;
                }
                if (!bIsLeftInt && bIsRightInt)
                {
                    return -1;
                }
                nCompare = string.Compare(s1_val, s2_val);
            }
            catch { }
            return nCompare;
        }

        /// <summary>
        /// Maps only tab index 0 to a grid; no tabs, no selection or any other index returns null.
        /// </summary>
        private DataGridView GetCurrentDataGrid()
        {
            DataGridView dataGridView_Active = null;
            if (tabCtrlEvents != null && tabCtrlEvents.TabPages.Count > 0 && tabCtrlEvents.SelectedIndex >= 0)
            {
                switch (tabCtrlEvents.SelectedIndex + 1)
                {
                    case 1:
                        dataGridView_Active = dataGridViewTab1;
                        break;
                    default:
                        break;
                }
            }
            return dataGridView_Active;
        }

        /// <summary>
        /// Asks for a file name and writes the whole event list through Export.exportToExcel. A
        /// success message appears only when the status is 0. Returns false only when an exception
        /// is caught; cancelling the dialog returns true.
        /// </summary>
        public bool ExportEvents()
        {
            bool bRetVal = true;
            try
            {
                saveFileDialog1 = new SaveFileDialog();
                // default file extension
                saveFileDialog1.AddExtension = true;
                // use application name as a file name    
                saveFileDialog1.FileName = Application.ProductName + "_" + this.Text;
                // filter to display saved file types   
                saveFileDialog1.Filter = "xls files(*.xls)|*.csv|All files (*.*)|*.*";
                // FilterIndex is 1-based, so this preselects the first filter entry.
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Export export = new Export();
                    // A ".csv" in the chosen name is replaced by ".xls" before writing, so
                    // "events.csv" becomes "events.xls".
                    saveFileDialog1.FileName = saveFileDialog1.FileName.Replace(".csv", ".xls");
                    int iStatus = export.exportToExcel(saveFileDialog1.FileName, m_lstEventEntities);
                    if (iStatus == 0)
                        MessageBox.Show(saveFileDialog1.FileName + " " + strMessage1, strMessage2, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        private void SetStatusInfo(string sMessage)
        {
            m_objIStatusMgr = m_objIToolInfrastructure.GetIMainFrame().GetIStatusbarMgr();
            ((ToolFramework.IControl)m_objIStatusMgr).Hide();
        }

        /// <summary>
        /// Fills the grid only when there are events, and enables Save only when a project manager
        /// is available. Any exception is swallowed, leaving the form as built.
        /// </summary>
        private void EventManagementDisplayForm_Shown(object sender, EventArgs e)
        {
            try
            {
                if (m_lstEventEntities != null && m_lstEventEntities.Count > 0)
                {
                    FillEventsList();
                }
                this.btnSave.Enabled = (m_objIProjectMgr != null);
            }
            catch { }
        }

        /// <summary>
        /// Same steps as the Shown handler, but exceptions reach the caller.
        /// </summary>
        public void ReInitialize()
        {
            if (m_lstEventEntities != null && m_lstEventEntities.Count > 0)
            {
                FillEventsList();
            }
            this.btnSave.Enabled = (m_objIProjectMgr != null);
        }

        /// <summary>
        /// Close raises FormClosing, which may cancel the close; the plugin's reference is cleared
        /// afterwards in either case.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
            m_DiagPlugin.m_frmEventManagementDisplay = null;

        }

        /// <summary>
        /// Asks to save only while a project manager exists and Save is still enabled, that is,
        /// before a successful Save click. Yes saves and reloads the GatewayEvents node, No closes
        /// without saving, and Cancel keeps the form open. If an error is swallowed, the form
        /// closes.
        /// </summary>
        public void EventManagementDisplayForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_objIProjectMgr != null && this.btnSave.Enabled)
                {
                    DialogResult result = MessageBox.Show(PopupMessages.QUESTION_SAVE_EVENTS, this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        SaveGatewayEventsToEntities(this.EventEntities);

                        ToolFramework.Entity rootEntity = m_objIProjectMgr.GetActiveProject().EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
                        if (rootEntity != null)
                        {
                            m_objIProjectMgr.LoadEntityUptoLeaf(ref rootEntity);
                            // After the reload the node is flagged as having no pending changes.
                            rootEntity.DeltaChanges = false;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces all children of the GatewayEvents node with new entities, one per field, each
        /// carrying the event's number, code and time plus one "key:value" description. The first
        /// field gets a "&lt;" suffix, the last a "&gt;", and a lone field gets "&lt;&gt;". For
        /// fields A=1, B=2 and C=3 the descriptions are "A:1&lt;", "B:2" and "C:3&gt;". An event
        /// with no fields becomes a single entity with description "&lt;&gt;".
        /// </summary>
        private void SaveGatewayEventsToEntities(List<EventEntities> lstEventEntities)
        {
            // A null list leaves the project untouched.
            if (lstEventEntities == null) return;
            {
                ToolFramework.Entity e_GatewayEvents = m_objRootEntity.EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
                m_objIProjectMgr.LoadEntity(ref e_GatewayEvents);
                string projId = e_GatewayEvents.GetPropertyValue("ProjectId");
                string idGatewayEvents = e_GatewayEvents.GetPropertyValue("Id");

                // Clears the existing children first, so each save replaces the previously saved
                // set.
                e_GatewayEvents.EntityCollection.Clear();
                foreach (EventEntities ee in lstEventEntities)
                {

                    // Position of the current field, used to place the "<" and ">" markers.
                    int i = -1;
                    if (ee.Fields.Count > 0)
                    {
                        foreach (string strKey in ee.Fields.Keys)
                        {
                            i = i + 1;
                            ToolFramework.Entity e = m_objIProjectMgr.CreateEntity(
                                projId, idGatewayEvents,
                                Convert.ToInt32((Enum.Parse(typeof(DiagnosticViewEntitiesTypeCodes), DiagnosticViewEntitiesTypeCodes.DIAG_EVENT_ENTITY.ToString()))), true);
                            if (e != null)
                            {
                                // Show History and its menu item read the events by this name.
                                e.Name = DiagnosticViewEntitiesNames.DIAG_EVENT_ENTITY;
                                e.SetPropertyValue("EventNumber", ee.EventId);
                                e.SetPropertyValue("Event Code", ee.EventName);
                                e.SetPropertyValue("DateTime", ee.TimeStamp.ToString());
                                if (i == 0 && i == ee.Fields.Keys.Count - 1)
                                {
                                    e.SetPropertyValue("Description", strKey + ":" + ee.Fields[strKey] + "<>");
                                }
                                else if (i == 0)
                                {
                                    e.SetPropertyValue("Description", strKey + ":" + ee.Fields[strKey] + "<");
                                }
                                else if (i == ee.Fields.Keys.Count - 1)
                                {
                                    e.SetPropertyValue("Description", strKey + ":" + ee.Fields[strKey] + ">");
                                }
                                else
                                {
                                    e.SetPropertyValue("Description", strKey + ":" + ee.Fields[strKey]);
                                }
                                m_objIProjectMgr.AddToParent(e, e_GatewayEvents);
                            }
                        }
                    }
                    else
                    {
                        ToolFramework.Entity e = m_objIProjectMgr.CreateEntity(
                            projId, idGatewayEvents,
                            Convert.ToInt32((Enum.Parse(typeof(DiagnosticViewEntitiesTypeCodes), DiagnosticViewEntitiesTypeCodes.DIAG_EVENT_ENTITY.ToString()))), true);
                        if (e != null)
                        {
                            e.Name = DiagnosticViewEntitiesNames.DIAG_EVENT_ENTITY;
                            e.SetPropertyValue("EventNumber", ee.EventId);
                            e.SetPropertyValue("Event Code", ee.EventName);
                            e.SetPropertyValue("DateTime", ee.TimeStamp.ToString());
                            e.SetPropertyValue("Description", "<>");
                            m_objIProjectMgr.AddToParent(e, e_GatewayEvents);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a successful save, Save is disabled, which also stops the closing prompt. On error
        /// Save stays enabled and an error message is shown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveGatewayEventsToEntities(this.EventEntities);
                this.btnSave.Enabled = false;

                MessageBox.Show(PopupMessages.HISTORY_EVENTS_SAVE_MESSAGE, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch
            {
                MessageBox.Show(PopupMessages.HISTORY_EVENTS_ERROR_MESSAGE, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                ExportEvents();
            }
            catch
            {
                MessageBox.Show(PopupMessages.HISTORY_EVENTS_EXPORT_ERROR_MESSAGE, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Sets the header text, width, sort mode and auto-filter header cell of each bound column,
        /// matched by the names in ControlStrings. It works on the grid from GetCurrentDataGrid
        /// rather than the sender.
        /// </summary>
        private void dataGridView_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dataGridView_Active = GetCurrentDataGrid();
                if (dataGridView_Active.DataSource == null) { return; }
                for (int i = 0; i < dataGridView_Active.Columns.Count; i++)
                {
                    DataGridViewColumn col = dataGridView_Active.Columns[i];
                    if (col.Name == ControlStrings.SERIALNUMBER)
                    {
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        col.HeaderText = ControlStrings.EVENTSERIALNUMBER;
                        col.Name = ControlStrings.SERIALNUMBER;
                        // This second assignment is the header text that remains.
                        col.HeaderText = ControlStrings.EVENT_SERIAL_NUMBER;
                        col.ToolTipText = ControlStrings.EVENT_SERIAL_NUMBER;
                        col.ValueType = typeof(int);
                        col.Width = 100;
                        // Wrapping the existing header cell gives the column its filter drop-down,
                        // which dataGridView_KeyDown can open with Alt+Up/Down.
                        col.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(col.HeaderCell);
                    }
                    else if (col.Name == ControlStrings.EVENTNAME)
                    {
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        col.HeaderText = ControlStrings.EVENT_NAME;
                        col.Name = ControlStrings.EVENTNAME;
                        col.ValueType = typeof(string);
                        col.Width = 250;
                        col.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(col.HeaderCell);
                    }
                    else if (col.Name == ControlStrings.EVENTTIME)
                    {
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        col.Name = ControlStrings.EVENTTIME;
                        col.HeaderText = ControlStrings.EVENT_TIME;
                        col.ValueType = typeof(string);
                        col.Width = 120;
                        col.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(col.HeaderCell);
                    }
                    else if (col.Name == ControlStrings.EVENTSLNO)
                    {
                        col.SortMode = DataGridViewColumnSortMode.Automatic;
                        col.Name = ControlStrings.EVENTSLNO;
                        col.HeaderText = ControlStrings.DEVICE_SERIAL_NUMBER;
                        col.ValueType = typeof(int);
                        col.Width = 150;
                        col.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(col.HeaderCell);
                    }
                    else if (col.Name == ControlStrings.EVENTDETAILS)
                    {

                        col = new DataGridViewLinkColumn();
                        // Content clicks on the grid open the clicked cell's text in a modal
                        // dialog.
                        dataGridView_Active.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);                     
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                        col.Name = ControlStrings.EVENTDETAILS;
                        col.HeaderText = ControlStrings.DETAILS;
                        col.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                }
                // Resizes the columns to their content after the settings above.
                dataGridView_Active.AutoResizeColumns();
            }
            catch { }
        }

        /// <summary>
        /// One dialog instance is reused for every click and is recreated only when null.
        /// </summary>
        private DisplayForm objDisplayForm = new DisplayForm();
        private void DisplayContentsInANewForm(string strFormName, string strHeader, string strBody)
        {
            if (objDisplayForm == null)
            {
                objDisplayForm = new DisplayForm();
            }
            objDisplayForm.DisplayContents(strFormName, strHeader, strBody);
            objDisplayForm.ShowDialog();
        } 

        /// <summary>
        /// Shows the clicked cell's text; errors, such as a header click with row index -1 or a
        /// null value, are swallowed.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DisplayContentsInANewForm("Event Details", "Event Details", ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Alt+Down or Alt+Up opens the filter list of the current cell's column when its header is
        /// an auto-filter cell, and marks the key as handled.
        /// </summary>
        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                DataGridView dataGridView_Active = GetCurrentDataGrid();
                if (e.Alt && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up))
                {
                    DataGridViewAutoFilterColumnHeaderCell myHeader =
                        dataGridView_Active.CurrentCell.OwningColumn.HeaderCell as DataGridViewAutoFilterColumnHeaderCell;
                    if (myHeader != null)
                    {
                        myHeader.ShowDropDownList();
                        e.Handled = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the filter status, then shows how many rows remain visible out of iTotalCount.
        /// Export is enabled only when DiagnosticsGlobal's count of rows left after filtering is
        /// above zero.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            try
            {
                DataGridView dataGridView_Active = GetCurrentDataGrid();
                DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(dataGridView_Active);
                
                if (dataGridView_Active != null && dataGridView_Active.Rows.Count > -1 && iTotalCount > 0)
                {
                    lblTotalRowsSummary.Text = String.Format(ControlStrings.SHOWING_0_1_EVENTS, dataGridView_Active.Rows.Count, iTotalCount);
                }
                btnExport.Enabled = DiagnosticsGlobal.nNumberOfHistoryEventsRowsAfterFiltering > 0 ? true : false;
            }
            catch { }
        }
    }
}
