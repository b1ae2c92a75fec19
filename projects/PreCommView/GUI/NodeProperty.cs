/*
 * Displays and edits one node's commissioning profile, held as an Entity whose properties are all
 * strings. LoadNodeDefaultData first asks whether to save edits to the previous node, then calls
 * LoadNodeData, which fills every control from the node with isSkipDataModifed set, so those
 * writes do not count as user changes. Edit calls SwitchEditState(true), which enables controls by
 * installation mode, node state and node type. Save Profile validates the inputs, then
 * ApplyChanges copies the control values into the node, hands it to the hosting MainContainer and
 * raises ApplyNodeSelect. Retrieve, Reset and Send open a modal DisplayProgress built with a
 * function code and this control, which offers AfterSendCompleted and AfterResetCompleted to
 * refresh the state display afterwards; Initialize should supply the NodeManager before these run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.PreCommView.Managers;
using static Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration;
using System.Text.RegularExpressions;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    public partial class NodeProperty : UserControl
    {
        #region Variables

        /// <summary>
        /// Delegate for Apply Node Selection
        /// </summary>
        /// <param name="sender">prime object</param>
        /// <param name="args">node Arguments</param>
        public delegate void OnApplyNodeSelect(object sender, NodeListViewer.NodeEventArgs args);
        /// <summary>
        /// To Store The Reset
        /// </summary>
        public const int Reset = 1;
        /// <summary>
        /// To Store The Retrieve
        /// </summary>
        public const int Retrieve = 2;
        /// <summary>
        /// To Store The Send
        /// </summary>
        public const int Send = 3;

        /// <summary>
        /// Store The Container
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Store The Current Node
        /// </summary>
        private Entity m_objCurrentNode = null;

        /// <summary>
        /// Store The Current Advance Setting Of The Node
        /// </summary>
        private AdvancedPrecomDetails m_objCurrentAdvSettigs;

        /// <summary>
        /// Store The Current Freqency Settings
        /// </summary>
        private List<Frequency> m_objCurrentFreqSettings = null;

        /// <summary>
        /// Store The Is Non Hex Entered or Not
        /// </summary>
        private bool m_isNonHexNumberEntered = false;

        /// <summary>
        /// Store The Is Date Modified or Not
        /// </summary>
        private bool isDataModified = false;

        /// <summary>
        /// To Store The Is Skip Modifed
        /// </summary>
        private bool isSkipDataModifed = false;

        /// <summary>
        /// To Store The Skip Data Modifed
        /// </summary>
        public bool SkipDataModified
        {
            // While this is true, DataModeifed_TextChanged neither sets isDataModified nor enables
            // Save and Discard. LoadNodeData sets and clears the flag itself; an outside caller
            // sets it to write values into the controls, for example through UpdateData, without
            // them being treated as user edits.
            get
            {
                return isSkipDataModifed;
            }
            set
            {
                isSkipDataModifed = value;
            }
        }

        /// <summary>
        /// To Stores The Node Manager Class
        /// </summary>
        private NodeManager m_objNodeManager = null;

        /// <summary>
        /// To Stores The Pre Com State of the NodeWindow
        /// </summary>
        private bool isFormPreComm = false;

        /// <summary>
        /// To Store The Selected Country
        /// </summary>
        private CountryType m_objSelectedcountry;

        /// <summary>
        /// To Store The Apply Switch
        /// </summary>
        private OnApplyNodeSelect m_ApplyNodeSelect;

        /// <summary>
        /// To Store The Default Frequency
        /// </summary>
        private string defaultFrequency = string.Empty;

        /// <summary>
        /// To Store The Default Advance Settings
        /// </summary>
        private string defaultAdvanceSettings = string.Empty;

        /// <summary>
        /// To Store The Region Details
        /// </summary>
        private RegionConfiguration regiondetails;

        /// <summary>
        /// Stores FileName
        /// </summary>
        private string strFileName = "NodeProperty.cs";

        /// <summary>
        /// Display progress representation
        /// </summary>
        private DisplayProgress progress;

        /// <summary>
        /// Public field whose text LoadNodeData puts on the first line of the node header label.
        /// </summary>
        public string strFirePanelBrandInstalled = "";

        #endregion

        #region Events

        /// <summary>
        /// To Register to OnApplyNodeSelect event.
        /// </summary>
        public event OnApplyNodeSelect ApplyNodeSelect
        {
            // Lock-free add. The delegate is combined from a snapshot of m_ApplyNodeSelect and
            // swapped in only if m_ApplyNodeSelect still holds that snapshot. If another thread
            // changed it in between, the loop retries with the newer value, so no concurrent
            // subscription is lost. Combining with a null m_ApplyNodeSelect yields just the new
            // handler.
            add
            {
                OnApplyNodeSelect expected;
                OnApplyNodeSelect current = m_ApplyNodeSelect;
                do
                {
                    expected = current;
                    OnApplyNodeSelect incrementDelegate = (OnApplyNodeSelect)System.Delegate.Combine(expected, value);
                    // CompareExchange returns what the field held before the call, so a result
                    // equal to expected means the swap happened and the loop ends.
                    current = System.Threading.Interlocked.CompareExchange<OnApplyNodeSelect>(ref m_ApplyNodeSelect, incrementDelegate, expected);
                }
                while (current != expected);
            }

            // Lock-free remove, mirroring add. Delegate.Remove on a handler that isn't subscribed
            // returns the list unchanged, so the swap leaves m_ApplyNodeSelect as it was.
            remove
            {
                OnApplyNodeSelect expected;
                OnApplyNodeSelect current = m_ApplyNodeSelect;
                do
                {
                    expected = current;
                    OnApplyNodeSelect decrementDelegate = (OnApplyNodeSelect)System.Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<OnApplyNodeSelect>(ref m_ApplyNodeSelect, decrementDelegate, expected);
                }
                while (current != expected);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// To Access Current Node
        /// </summary>
        public Entity CurrentNode
        {
            // Null until LoadNodeDefaultData or UpdateData assigns a node; most handlers read node
            // properties through it without checking for null.
            get { return m_objCurrentNode; }
        }

        /// <summary>
        /// Initialize function
        /// </summary>
        /// <param name="mgr">NodeManager object</param>
        public void Initialize(NodeManager mgr)
        {
            // A null argument is ignored, so any manager set earlier stays. The manager is only
            // passed on to the DisplayProgress dialogs that Retrieve, Reset and Send open.
            if (mgr != null)
            {
                m_objNodeManager = mgr;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls and reads the region configuration from
        /// PreCommPlugin.PlugInInstance.ConfigManager, so the plug-in has to exist before this
        /// control is created.
        /// </summary>
        public NodeProperty()
        {
            InitializeComponent();

            ToolGlobals.EnalbleOrDisableToolbarItems(true);
            // Clears the global flag that the Configure dialog sets on OK. Until Configure is
            // confirmed again, Send and, outside the basic modes, Save Profile for an FNM225A
            // refuse to go on.
            ToolGlobals.bUserConfiguredFrequencies = false;

            regiondetails = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails;

            // The country combo shows names in the order of lstCountries. DataModeifed_TextChanged
            // maps the chosen name back to a CountryType with a case-insensitive name match.
            cmbCountry.Items.Clear();
            foreach (CountryType cntry in regiondetails.lstCountries)
            {
                cmbCountry.Items.Add(cntry.CountryName);

            }

            // Starts from the region's default country, so ApplyChanges has a country to write
            // even when a loaded node stores none.
            m_objSelectedcountry = CountryType.GetCountry(regiondetails.sDefaultCountry);

            // Blank text, so no country appears selected until a node is loaded.
            cmbCountry.Text = "";

            // Default band string used for FNM225A nodes whose stored FrequencyBand is empty.
            defaultFrequency = Frequency.ToString(regiondetails.lstFrequencies);

            // Moves the Generate button off the control and into the masked text box, docked right
            // as a 25-pixel "..." button. It gets the arrow cursor so it does not inherit the text
            // box's cursor.
            this.Controls.Remove(btnAutoGenerate);
            btnAutoGenerate.Dock = DockStyle.Right;
            btnAutoGenerate.Text = "...";
            btnAutoGenerate.Width = 25;
            txtSecurityKey.Controls.Add(this.btnAutoGenerate);
            btnAutoGenerate.Cursor = Cursors.Arrow;

            txtRegion.Text = regiondetails.sRegionInformation;

            txtOEMID.Text = "IXLANO";

            // Five characters are enough for the largest accepted Network ID, 65535;
            // txtNetworkID_KeyPress also checks the value itself.
            txtNetworkID.MaxLength = 5;

            textBoxEndMonth.MaxLength = 3;
            textBoxStartMonth.MaxLength = 3;
            textBoxEndWeek.MaxLength = 3;
            textBoxStartWeek.MaxLength = 3;

            if (regiondetails.lstFirePanelBrandConfig != null && regiondetails.lstFirePanelBrandConfig.Count > 0)
                strFirePanelBrandInstalled = regiondetails.lstFirePanelBrandConfig[0].kdvdvFirePanelBrand.strDisplayValue;

            strFirePanelBrandInstalled = "IXLANO";
        }

        #endregion

        #region Other Methods
        /// <summary>
        /// To Set to PreCom State
        /// </summary>
        /// <param name="bState">PreCom State</param>
        private void SetPrecomState(bool bState)
        {
            btnReset.Enabled = bState;

            if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
            {
                btnRetrieve.Enabled = false;
            }
            else
            {
                btnRetrieve.Enabled = bState;
            }

            btnEdit.Enabled = !bState;
            btnApply.Enabled = !bState;
            btnDiscard.Enabled = !bState;


        }

        /// <summary>
        /// Enables Disable Control
        /// </summary>
        /// <param name="bEnable">Bstate</param>
        private void EnableDisableAllControls(bool bEnable)
        {
            gbNodeInformation.Visible = bEnable;
            btnEdit.Visible = bEnable;
            btnDiscard.Visible = bEnable;
            btnApply.Visible = bEnable;
        }

        #endregion

        #region Form Methods

        /// <summary>
        /// To Load Node Default Data
        /// </summary>
        /// <param name="node">node Object</param>
        /// <returns>bool Value</returns>
        public bool LoadNodeDefaultData(Entity node)
        {
            // Returns false at once for a null node and changes nothing. The result only reports
            // whether an exception was caught: a Cancel answer or a failed LoadNodeData still
            // return true.
            string METHOD_NAME = "LoadNodeDefaultData";

            bool bResult = true;
            bool bReturn = true;

            if (node == null)
                return false;

            #region # Check Is Data Modified or Not

            EnableDisableAllControls(false);

            // Prompts only when a node is already shown and has changes, which
            // DataModeifed_TextChanged or an OK in Configure records in isDataModified.
            if (isDataModified && m_objCurrentNode != null)
            {

                DialogResult dialogResult = DialogResult.Cancel;
                dialogResult = MessageBox.Show(PopupMessages.S_SAVENODEINFORMATION, ToolGlobals.ToolName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                {
                    // Yes saves the old node first. If ApplyChanges fails, bResult is false, the
                    // new node is not loaded and the old one stays on screen.
                    bResult = ApplyChanges();

                }
                else if (dialogResult == DialogResult.No)
                {
                    bResult = true;
                }
                else
                {
                    // Cancel leaves the previous node and its unsaved edits in place.
                    bResult = false;
                }

            }

            #endregion

            try
            {

                if (bResult)
                {
                    // The node has to be assigned before LoadNodeData, which reads only
                    // m_objCurrentNode.
                    m_objCurrentNode = node;
                    bResult = LoadNodeData();

                    if (bResult)
                    {
                        // Runs only after a successful load, putting the page into view mode with
                        // its inputs locked.
                        SwitchEditState(false);
                    }
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, ex.Message, enmExceptionType.CRITICAL, "");
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// To Switch Edit State
        /// </summary>
        /// <param name="bState">Bstate</param>
        private void SwitchEditState(bool bState)
        {
            // isFormPreComm is true after LoadNodeData shows a precommissioned or commissioned
            // node, and it keeps Discard, Edit and Save off whatever bState is. For example, a
            // precommissioned node with bState true gives Discard false, Edit false and Save
            // false.
            btnDiscard.Enabled = bState && !isFormPreComm;
            btnEdit.Enabled = !bState && !isFormPreComm;
            btnApply.Enabled = bState && !isFormPreComm;

            // A NodeState or NodeType string that is not an enum member makes Enum.Parse throw,
            // and this method does not catch it.
            NodeState objNodeState = (NodeState)Enum.Parse(typeof(NodeState), m_objCurrentNode.GetPropertyValue("NodeState"));
            NodeType objNodeTypeCurrent = (NodeType)Enum.Parse(typeof(NodeType), m_objCurrentNode.GetPropertyValue("NodeType"));

            // Retrieve and Reset are offered only for these three states, with Retrieve kept off
            // in BASIC_NEW mode; for any other state both are off.
            if (objNodeState == NodeState.FN_PRECOMMISSIONED)
            {
                if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                {
                    btnRetrieve.Enabled = false;
                }
                else
                {
                    btnRetrieve.Enabled = true;
                }
                btnReset.Enabled = true;
            }
            else if (objNodeState == NodeState.FN_COMMISSIONED)
            {
                if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                {
                    btnRetrieve.Enabled = false;
                }
                else
                {
                    btnRetrieve.Enabled = true;
                }
                btnReset.Enabled = true;
            }
            else if (objNodeState == NodeState.FN_OPERATIONAL)
            {
                if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                {
                    btnRetrieve.Enabled = false;
                }
                else
                {
                    btnRetrieve.Enabled = true;
                }
                btnReset.Enabled = true;
            }
            else
            {
                btnRetrieve.Enabled = false;
                btnReset.Enabled = false;
            }
            // From here on, inputs are editable only in edit state; the blocks below then narrow
            // this by mode and node type.
            txtNetworkID.ReadOnly = !bState;
            dateTimePickerDateTimeSettings.Enabled = bState;
            dateTimePickerOnlyTime.Enabled = bState;
            comboBoxFirePanelBrand.Enabled = bState;
            groupBoxDayLightSavingsEnableDisable.Enabled = bState;

            // The four week and month combos are enabled only while editing with daylight savings
            // turned on.
            if (bState && radioButtonDLEnable.Checked)
            {
                textBoxEndMonth.Enabled = true;
                textBoxEndWeek.Enabled = true;
                textBoxStartMonth.Enabled = true;
                textBoxStartWeek.Enabled = true;
            }
            else
            {
                textBoxEndMonth.Enabled = false;
                textBoxEndWeek.Enabled = false;
                textBoxStartMonth.Enabled = false;
                textBoxStartWeek.Enabled = false;
            }

            btnConfigure.Enabled = isFormPreComm ? false : bState;

            // Editing in either basic mode leaves only fire panel brand and panel type editable,
            // along with Network ID from the line above. Security key, country, mesh type, date
            // and time, daylight savings and Configure stay locked.
            if ((ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW || ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION) && bState)
            {
                txtSecurityKey.ReadOnly = true;
                btnAutoGenerate.Enabled = false;
                comboBoxFirePanelBrand.Enabled = true;
                cmbPanelType.Enabled = true;
                cmbCountry.Enabled = false;
                comboBoxMeshNetworkType.Enabled = false;
                dateTimePickerDateTimeSettings.Enabled = false;
                dateTimePickerOnlyTime.Enabled = false;
                radioButtonDLDisable.Enabled = false;
                radioButtonDLEnable.Enabled = false;
                textBoxEndMonth.Enabled = false;
                textBoxEndWeek.Enabled = false;
                textBoxStartMonth.Enabled = false;
                textBoxStartWeek.Enabled = false;
                btnConfigure.Enabled = false;

            }
            else
            {
                // In the other modes every input follows bState, and the week and month combos
                // follow it regardless of which daylight savings button is checked.
                txtSecurityKey.ReadOnly = !bState;
                btnAutoGenerate.Enabled = bState;

                cmbCountry.Enabled = bState;
                cmbPanelType.Enabled = bState;
                comboBoxMeshNetworkType.Enabled = bState;
                dateTimePickerDateTimeSettings.Enabled = bState;
                dateTimePickerOnlyTime.Enabled = bState;
                comboBoxFirePanelBrand.Enabled = bState;
                radioButtonDLDisable.Enabled = bState;
                radioButtonDLEnable.Enabled = bState;
                textBoxEndMonth.Enabled = bState;
                textBoxEndWeek.Enabled = bState;
                textBoxStartMonth.Enabled = bState;
                textBoxStartWeek.Enabled = bState;
                btnConfigure.Enabled = bState;
            }

            // Must stay after the mode block. It disables every FNM225A-only control for other node
            // types, even where the basic-mode branch has just enabled brand and panel type.
            if (objNodeTypeCurrent != NodeType.FNM225A)
            {
                comboBoxFirePanelBrand.Enabled = false;
                cmbPanelType.Enabled = false;
                dateTimePickerDateTimeSettings.Enabled = false;
                dateTimePickerOnlyTime.Enabled = false;
                radioButtonDLDisable.Enabled = false;
                radioButtonDLEnable.Enabled = false;
                textBoxEndMonth.Enabled = false;
                textBoxEndWeek.Enabled = false;
                textBoxStartMonth.Enabled = false;
                textBoxStartWeek.Enabled = false;
            }
        }

        /// <summary>
        /// To Load Node Data
        /// </summary>
        /// <returns>bool Value</returns>
        public bool LoadNodeData()
        {
            // Copies every displayed value from the current node into the controls.
            // isSkipDataModifed is held true for the whole load, so TextChanged events from these
            // writes do not mark the page as modified.
            bool bResult = false;

            isSkipDataModifed = true;

            NodeType objNodeType;
            NodeState objNodeState;
            string countryStringFromDatabase;
            string freqStringFromDatabase;

            string METHOD_NAME = "LoadNodeData";

            try
            {
                if (m_objCurrentNode != null)
                {
                    string serialNumber = m_objCurrentNode.GetPropertyValue("SerialNumber");
                    
                    // PadLeft fills a shorter display serial with leading zeros up to 12
                    // characters, for example "1A2B" becomes "000000001A2B". A string of 12
                    // characters or more is left as it is.
                    serialNumber = PreCommPlugin.GetDisplaySerialNumber(serialNumber).PadLeft(12, '0');
                    
                    txtSerialNumber.Text = serialNumber;
                    objNodeType = (NodeType)Enum.Parse(typeof(NodeType), m_objCurrentNode.GetPropertyValue("NodeType"));
                                                            

                    // Header has two lines: the brand text, then "Node: " followed by the type
                    // name and the padded serial.
                    lblNodeName.Text = strFirePanelBrandInstalled + "\nNode: " + PreCommPlugin.PlugInInstance.GetNodeTypeString(objNodeType) + " " + serialNumber;

                    txtNodeType.Text = PreCommPlugin.PlugInInstance.GetNodeTypeString(objNodeType);

                    objNodeState = (NodeState)Enum.Parse(typeof(NodeState), m_objCurrentNode.GetPropertyValue("NodeState"));
                    txtNodeState.Text = PreCommPlugin.PlugInInstance.GetNodeStateString(objNodeState);
                    txtRegion.Text = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.sRegionInformation;
                    txtSecurityKey.Text = m_objCurrentNode.GetPropertyValue("SecurityKey");
                    txtNetworkID.Text = m_objCurrentNode.GetPropertyValue("NetworkID");

                    countryStringFromDatabase = m_objCurrentNode.GetPropertyValue("Country");
                    // An empty or null stored country clears the selection but leaves
                    // m_objSelectedcountry as it was, either the constructor's default or the
                    // previous node's country.
                    if (countryStringFromDatabase != string.Empty && countryStringFromDatabase != null)
                    {
                        m_objSelectedcountry = CountryType.GetCountry(countryStringFromDatabase);
                        // Setting Text on a drop-down list selects the item whose text matches the
                        // country name.
                        cmbCountry.Text = m_objSelectedcountry.CountryName;
                    }
                    else
                    {
                        cmbCountry.SelectedIndex = -1;
                    }

                    // Fills the list only on the first call. After that the selection below is
                    // replaced or cleared for each node.
                    LoadMeshNetworkTypeComboItems();
                    if (m_objCurrentNode.GetPropertyValue("MeshNetworkType") != null && m_objCurrentNode.GetPropertyValue("MeshNetworkType") != string.Empty)
                    {
                        comboBoxMeshNetworkType.Text = ToolGlobals.GetMeshNetworkTypeDisplayStringFromDatabaseString(m_objCurrentNode.GetPropertyValue("MeshNetworkType"));
                    }
                    else
                    {
                        comboBoxMeshNetworkType.SelectedIndex = -1;
                    }


                    // The brand list must be filled before its Text is set. Selecting a brand
                    // raises SelectedIndexChanged, which rebuilds the panel type list, so panel
                    // type is set only after the brand.
                    LoadFirePanelBrandComboItems();
                    if (objNodeType == NodeType.FNM225A)
                    {
                        if (m_objCurrentNode.GetPropertyValue("FirePanelBrand") != null && m_objCurrentNode.GetPropertyValue("FirePanelBrand") != string.Empty)
                        {
                            comboBoxFirePanelBrand.Text = ToolGlobals.GetFirePanelBrandDisplayStringFromDatabaseString(m_objCurrentNode.GetPropertyValue("FirePanelBrand"));
                            cmbPanelType.Text = ToolGlobals.GetPanelTypeDisplayStringFromDatabaseString(m_objCurrentNode.GetPropertyValue("PanelType"), m_objCurrentNode.GetPropertyValue("FirePanelBrand"));
                        }
                        else
                        {
                            comboBoxFirePanelBrand.SelectedIndex = -1;
                        }
                    }

                    if (objNodeType == NodeType.FNM225A)
                    {
                        // Any casing of "yes" counts as enabled, which matches the "YES" and "NO"
                        // written by ApplyChanges.
                        if (m_objCurrentNode.GetPropertyValue("DayLightSavingsEnable").ToUpper().Equals("YES"))
                        {
                            radioButtonDLEnable.Checked = true;
                            radioButtonDLDisable.Checked = false;
                        }
                        else
                        {
                            radioButtonDLEnable.Checked = false;
                            radioButtonDLDisable.Checked = true;
                        }
                        textBoxStartWeek.Text = ToolGlobals.GetDayLightSavingsWeeksDisplayStringFromDatabaseOrCommString(m_objCurrentNode.GetPropertyValue("DayLightSavingsStartWeek"));
                        textBoxEndWeek.Text = ToolGlobals.GetDayLightSavingsWeeksDisplayStringFromDatabaseOrCommString(m_objCurrentNode.GetPropertyValue("DayLightSavingsEndWeek"));
                        textBoxStartMonth.Text = ToolGlobals.GetDayLightSavingsMonthsDisplayStringFromDatabaseOrCommString(m_objCurrentNode.GetPropertyValue("DayLightSavingsStartMonth"));
                        textBoxEndMonth.Text = ToolGlobals.GetDayLightSavingsMonthsDisplayStringFromDatabaseOrCommString(m_objCurrentNode.GetPropertyValue("DayLightSavingsEndMonth"));

                        // Called directly because the CheckedChanged handlers run only when a
                        // button's state actually changes; if the radio buttons already had these
                        // values, the combos would keep their old enabled state.
                        EnableDisableDayLightSavingTextboxes(radioButtonDLEnable.Checked);
                    }

                    if (objNodeType == NodeType.FNM225A)
                    {
                        // The date is read only when the stored day parses as an integer. Any
                        // later parse failure or impossible date is swallowed and both pickers
                        // keep their previous values; for example day "31" with month "2" makes
                        // the DateTime constructor throw.
                        try
                        {
                            string dayTemp = m_objCurrentNode.GetPropertyValue("DateTimeSettingsDate");
                            int Dayn = -1;

                            if (Int32.TryParse(dayTemp, out Dayn))
                            {
                                int Day = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsDate"));
                                int Hour = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsHour"));
                                int Minutes = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsMinutes"));
                                int Month = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsMonth"));
                                int Seconds = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsSeconds"));
                                int Year = int.Parse(m_objCurrentNode.GetPropertyValue("DateTimeSettingsYear"));
                                dateTimePickerDateTimeSettings.Value = new DateTime(Year, Month, Day, Hour, Minutes, Seconds);
                                // Both pickers get the same full value. The first displays its
                                // date part and the second, set to time format, its time part.
                                dateTimePickerOnlyTime.Value = new DateTime(Year, Month, Day, Hour, Minutes, Seconds);

                            }
                        }
                        catch { }

                    }

                    if (objNodeType == NodeType.FNM225A)
                    {
                        // Panel type is set again here, after the brand is final, for every FNM225A
                        // node. This includes one with no stored brand, where the list may be
                        // empty or left from the previous brand.
                        cmbPanelType.Text = ToolGlobals.GetPanelTypeDisplayStringFromDatabaseString(m_objCurrentNode.GetPropertyValue("PanelType"),
                            m_objCurrentNode.GetPropertyValue("FirePanelBrand"));
                    }

                    // The node state decides Retrieve, Reset and isFormPreComm. Precommissioned
                    // leaves Reset on, commissioned turns it off, and any other state turns both
                    // off and leaves the node editable. SwitchEditState, run afterwards by the
                    // callers, sets the two buttons again.
                    if (objNodeState == NodeState.FN_PRECOMMISSIONED)
                    {
                       
                        if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                        {
                            btnRetrieve.Enabled = false;
                        }
                        else
                        {
                            btnRetrieve.Enabled = true;
                        }
                        btnReset.Enabled = true;
                        isFormPreComm = true;
                    }
                    else if (objNodeState == NodeState.FN_COMMISSIONED)
                    {
                          if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                        {
                            btnRetrieve.Enabled = false;
                        }
                        else
                        {
                            btnRetrieve.Enabled = true;
                        }
                        btnReset.Enabled = false;
                        isFormPreComm = true;
                    }
                    else
                    {
                        if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
                        {
                            btnRetrieve.Enabled = false;
                        }
                        else
                        {
                            btnRetrieve.Enabled = false;
                        }
                        btnReset.Enabled = false;
                        isFormPreComm = false;
                    }

                   
                    if (objNodeType == NodeType.FNM225A)
                    {
                        // Only an FNM225A reloads the frequency list. For other node types
                        // m_objCurrentFreqSettings keeps whatever the previous node left, and
                        // Configure receives that list.
                        freqStringFromDatabase = m_objCurrentNode.GetPropertyValue("FrequencyBand");
                        if (freqStringFromDatabase == string.Empty || freqStringFromDatabase == null)
                        {
                            // An FNM225A with no stored frequency band falls back to the region's
                            // default band list built in the constructor.
                            freqStringFromDatabase = defaultFrequency;
                        }
                        m_objCurrentFreqSettings = Frequency.GetFrequencyList(freqStringFromDatabase);
                    }
                }

                // A node that has just been loaded counts as unmodified, so Save stays off until
                // the user edits something.
                isDataModified = false;
                btnApply.Enabled = false;

                bResult = true;
                // Parsed again because the assignment above sits inside the null check. With no
                // current node this call throws and the method returns false.
                objNodeState = (NodeState)Enum.Parse(typeof(NodeState), m_objCurrentNode.GetPropertyValue("NodeState"));
                setEnableDisable(ToolGlobals.enumInstallationModeSelected, objNodeState);
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, ex.Message, enmExceptionType.CRITICAL, "");
                bResult = false;
            }

            // Reached after both success and a caught exception, so later user edits are tracked
            // again either way.
            isSkipDataModifed = false;
            return bResult;
        }

        /// <summary>
        /// Fills the mesh type combo once with the values of ToolGlobals.dctMeshNetworkTypes, in
        /// the order the dictionary enumerates them, and loads the dictionary first if it is empty.
        /// Later calls do nothing and leave the current selection to the caller.
        /// </summary>
        private void LoadMeshNetworkTypeComboItems()
        {
            if (comboBoxMeshNetworkType != null && comboBoxMeshNetworkType.Items != null && comboBoxMeshNetworkType.Items.Count == 0)
            {
                if (comboBoxMeshNetworkType.Items.Count == 0)
                {
                    if (ToolGlobals.dctMeshNetworkTypes == null || ToolGlobals.dctMeshNetworkTypes.Count == 0)
                    {
                        ToolGlobals.GetMeshNetworkTypesDictionary();
                    }
                    string[] meshNetworkTypeValues = new string[ToolGlobals.dctMeshNetworkTypes.Count];
                    ToolGlobals.dctMeshNetworkTypes.Values.CopyTo(meshNetworkTypeValues, 0);
                    comboBoxMeshNetworkType.Items.AddRange(meshNetworkTypeValues);

                }
                comboBoxMeshNetworkType.SelectedIndex = -1;
            }


        }

        /// <summary>
        /// Fills the brand combo once from ToolGlobals.dctFirePanelBrands, like the mesh type list.
        /// ReloadPanelTypes uses a brand's position in this combo as an index into
        /// regiondetails.lstFirePanelBrandConfig, so the panel types shown fit the brand only if
        /// both lists share the same order.
        /// </summary>
        private void LoadFirePanelBrandComboItems()
        {
            if (comboBoxFirePanelBrand != null && comboBoxFirePanelBrand.Items != null && comboBoxFirePanelBrand.Items.Count == 0)
            {
                if (comboBoxFirePanelBrand.Items.Count == 0)
                {
                    if (ToolGlobals.dctFirePanelBrands == null || ToolGlobals.dctFirePanelBrands.Count == 0)
                    {
                        ToolGlobals.GetFirePanelBrandsDictionary();
                    }
                    string[] firePanelBrandValues = new string[ToolGlobals.dctFirePanelBrands.Count];
                    ToolGlobals.dctFirePanelBrands.Values.CopyTo(firePanelBrandValues, 0);
                    comboBoxFirePanelBrand.Items.AddRange(firePanelBrandValues);

                }
                comboBoxFirePanelBrand.SelectedIndex = -1;
            }


        }

        /// <summary>
        /// To Apply the chanegs to the node
        /// </summary>
        /// <returns>bool value</returns>
        public bool ApplyChanges()
        {
            // Writes the control values into the node entity, then pushes the profile to the
            // hosting MainContainer. If a step throws, for example when an FNM225A has no panel type
            // or brand selected, the properties written before it stay set on the node and the
            // method returns false.
            string METHOD_NAME = "ApplyChanges";
            bool bResult = false;

            try
            {
                NodeType objNodeType = (NodeType)Enum.Parse(typeof(NodeType), m_objCurrentNode.GetPropertyValue("NodeType"));

                // The region comes from the read-only text box, which LoadNodeData fills from the
                // configuration and UpdateData fills from the node.
                m_objCurrentNode.SetPropertyValue("Region", txtRegion.Text);
                m_objCurrentNode.SetPropertyValue("SecurityKey", txtSecurityKey.Text);
                m_objCurrentNode.SetPropertyValue("NetworkID", txtNetworkID.Text);
                // The country is written from m_objSelectedcountry, not from the combo text.
                // DataModeifed_TextChanged keeps that field matched to the selected name.
                m_objCurrentNode.SetPropertyValue("Country", m_objSelectedcountry.ToString());

                if (objNodeType == NodeType.FNM225A)
                {
                    m_objCurrentNode.SetPropertyValue("PanelType",
                                                      ToolGlobals.GetPanelTypeDatabaseStringFromDisplayString(cmbPanelType.SelectedItem.ToString(),comboBoxFirePanelBrand.SelectedItem.ToString()));
                }

                if (objNodeType == NodeType.FNM225A)
                {
                    m_objCurrentNode.SetPropertyValue("FrequencyBand", Frequency.ToString(m_objCurrentFreqSettings));
                }
                // Unlike the FNM225A-only fields, mesh type is written for every node type, and an
                // empty selection stores an empty string.
                if (comboBoxMeshNetworkType.SelectedItem != null && !comboBoxMeshNetworkType.SelectedItem.Equals(string.Empty))
                {
                    m_objCurrentNode.SetPropertyValue("MeshNetworkType",
                        ToolGlobals.GetMeshNetworkTypeDatabaseStringFromDisplayString(comboBoxMeshNetworkType.SelectedItem.ToString()));
                }
                else
                {
                    m_objCurrentNode.SetPropertyValue("MeshNetworkType", string.Empty);
                }

                if (objNodeType == NodeType.FNM225A)
                {
                    if (comboBoxFirePanelBrand.SelectedItem != null && !comboBoxFirePanelBrand.SelectedItem.Equals(string.Empty))
                    {
                        m_objCurrentNode.SetPropertyValue("FirePanelBrand",
                    ToolGlobals.GetFirePanelBrandDatabaseStringFromDisplayString( comboBoxFirePanelBrand.SelectedItem.ToString()));
                    }
                    else
                    {
                        m_objCurrentNode.SetPropertyValue("FirePanelBrand", string.Empty);
                    }
                }

                if (objNodeType == NodeType.FNM225A)
                {
                    if (radioButtonDLEnable.Checked)
                    {
                        m_objCurrentNode.SetPropertyValue("DayLightSavingsEnable", "YES");
                    }
                    else
                    {
                        m_objCurrentNode.SetPropertyValue("DayLightSavingsEnable", "NO");
                    }
                }
                if (objNodeType == NodeType.FNM225A)
                {
                    m_objCurrentNode.SetPropertyValue("DayLightSavingsStartWeek",
                        ToolGlobals.GetDayLightSavingsWeeksDatabaseOrCommStringFromDisplayString(textBoxStartWeek.Text));
                    m_objCurrentNode.SetPropertyValue("DayLightSavingsEndWeek",
                            ToolGlobals.GetDayLightSavingsWeeksDatabaseOrCommStringFromDisplayString(textBoxEndWeek.Text));
                    m_objCurrentNode.SetPropertyValue("DayLightSavingsStartMonth",
                        ToolGlobals.GetDayLightSavingsMonthsDatabaseOrCommStringFromDisplayString(textBoxStartMonth.Text));
                    m_objCurrentNode.SetPropertyValue("DayLightSavingsEndMonth",
                        ToolGlobals.GetDayLightSavingsMonthsDatabaseOrCommStringFromDisplayString(textBoxEndMonth.Text));
                    // Year, month and day come from the date picker, and hour, minutes and seconds
                    // from the time-only picker. For example, a date picker still holding 09:00
                    // and a time picker at 17:30:05 store hour 17, minutes 30 and seconds 5.
                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsYear", dateTimePickerDateTimeSettings.Value.Year.ToString());
                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsMonth", dateTimePickerDateTimeSettings.Value.Month.ToString());
                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsDate", dateTimePickerDateTimeSettings.Value.Day.ToString());

                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsHour", dateTimePickerOnlyTime.Value.Hour.ToString());
                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsMinutes", dateTimePickerOnlyTime.Value.Minute.ToString());
                    m_objCurrentNode.SetPropertyValue("DateTimeSettingsSeconds", dateTimePickerOnlyTime.Value.Second.ToString());

                }

                // Update Profile Manager
                MainContainer objContainer = this.ParentForm as MainContainer;
                // If this control is not hosted in a MainContainer, the node is changed but no
                // profile update is made, and the method still returns true.
                if (objContainer != null)
                    objContainer.UpdateProfile(m_objCurrentNode);

                isDataModified = false;
                bResult = true;
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, ex.Message, enmExceptionType.CRITICAL, "");
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Creates a new security key, writes it to the text box and the node, and passes the node
        /// to the hosting MainContainer. Setting the text fires DataModeifed_TextChanged, which is
        /// why the modified flag is cleared afterwards. Returns false if any step throws.
        /// </summary>
        public bool ApplySecurityKey()
        {
            string METHOD_NAME = "ApplySecurityKey";
            bool bResult = false;

            try
            {
                txtSecurityKey.Text = ToolGlobals.GenerateHex();

                m_objCurrentNode.SetPropertyValue("SecurityKey", txtSecurityKey.Text);

                // Update Profile Manager
                MainContainer objContainer = this.ParentForm as MainContainer;
                if (objContainer != null)
                    objContainer.UpdateProfile(m_objCurrentNode);

                isDataModified = false;
                bResult = true;
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, ex.Message, enmExceptionType.CRITICAL, "");
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// To Update the Data inside the node
        /// </summary>
        /// <param name="node">node Object</param>
        public void UpdateData(Entity node)
        {
            // Assigns the node without checking it, then refreshes region, key, network ID,
            // country and panel type. isSkipDataModifed is not set here, so these writes mark the
            // page as modified unless the caller has set SkipDataModified.
            m_objCurrentNode = node;
            if (m_objCurrentNode != null)
            {
                String strRegion = m_objCurrentNode.GetPropertyValue("Region");
                // An empty stored region falls back to the region text from the configuration.
                txtRegion.Text = strRegion.Length > 0 ? strRegion : regiondetails.sRegionInformation;
                txtSecurityKey.Text = m_objCurrentNode.GetPropertyValue("SecurityKey");
                txtNetworkID.Text = m_objCurrentNode.GetPropertyValue("NetworkID");
                string CountryDatabase = m_objCurrentNode.GetPropertyValue("Country");
                m_objSelectedcountry = CountryType.GetCountry(CountryDatabase);
                cmbCountry.Text = m_objSelectedcountry.CountryName;
                cmbPanelType.Text =
                            ToolGlobals.GetPanelTypeDisplayStringFromDatabaseString(m_objCurrentNode.GetPropertyValue("PanelType"), m_objCurrentNode.GetPropertyValue("FirePanelBrand"));
            }
        }
        #endregion

        #region Controls Events

        /// <summary>
        /// To Make DataChanged As True,If some Controls are resued
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void DataModeifed_TextChanged(object sender, EventArgs e)
        {
            // Shared handler for the security key, network ID and region text changes and the
            // country selection change.
            string strCountry = string.Empty;
            string strFreqBand = string.Empty;

            if (!isSkipDataModifed)
            {
                isDataModified = true;
                btnApply.Enabled = true;
                btnDiscard.Enabled = true;
            }

            // Runs even while changes are being skipped, so m_objSelectedcountry follows the combo
            // during loads too. The name match ignores case, and text that matches no country
            // leaves the previous country in place.
            strCountry = cmbCountry.Text;
            foreach (CountryType c in regiondetails.lstCountries)
            {

                if (c.CountryName.Equals(strCountry, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_objSelectedcountry = c;

                }
            }

        }

        #endregion


        #region Events

        /// <summary>
        /// To Restrict User to Enter only PreDefined Value
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void txtSecurityKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyDown runs first for the same key and sets m_isNonHexNumberEntered, so a key it
            // rejected is also dropped here.
            if (m_isNonHexNumberEntered)
            {
                e.Handled = true;
            }

            // Upper-cases the character, so typing a to f gives A to F. The mask has eight
            // two-character groups, and MaskCompleted is true only when all 16 positions are
            // filled.
            e.KeyChar = char.ToUpper(e.KeyChar);

        }

        /// <summary>
        /// To Restrict User to Add Specified Key 
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void txtSecurityKey_KeyDown(object sender, KeyEventArgs e)
        {

            // Cleared on every key, so one rejected key does not block the next.
            m_isNonHexNumberEntered = false;

            // Accepted keys are the top-row digits, the keypad digits and the letter keys A to F.
            // Backspace, Delete and the left and right arrows are also let through. Any other key,
            // such as G, sets the flag and SuppressKeyPress stops its KeyPress.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
                (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
                (e.KeyCode < Keys.A || e.KeyCode > Keys.F))
            {
                if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete
                    && e.KeyCode != Keys.Right && e.KeyCode != Keys.Left)
                {
                    m_isNonHexNumberEntered = true;
                    e.SuppressKeyPress = true;
                }

            }
        }

        /// <summary>
        /// To Restrict User to Add Specified Key 
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void txtNetworkID_KeyPress(object sender, KeyPressEventArgs e)
        {
            string METHOD_NAME = "txtNetworkID_KeyPress";

            try
            {
                // Builds the text as it would look after the key by inserting the character at the
                // caret, then rejects any non-digit or any value above 0xFFFF (65535). Backspace
                // is always allowed. For example, with "6553" and the caret at the end, '6' gives
                // 65536 and is rejected, while '5' gives 65535 and is accepted.
                bool numKeyPressed = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long testValue;
                bool valueInRange = true;


                string currentTextBoxValue = txtNetworkID.Text;

                currentTextBoxValue = currentTextBoxValue.Insert(txtNetworkID.SelectionStart, e.KeyChar.ToString());

                // If the result does not parse, valueInRange stays true and the digit test alone
                // decides.
                if (long.TryParse(currentTextBoxValue, out testValue))
                {
                    if (testValue > 0xFFFF)
                    {
                        valueInRange = false;
                    }
                }

                if ((!numKeyPressed || !valueInRange) && e.KeyChar.ToString() != "\b")
                {
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, exp.Message, enmExceptionType.CRITICAL, "");
            }
        }

        /// <summary>
        /// To Edit the current Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The Edit button only unlocks the inputs; nothing is written to the node until Save
            // Profile.
            SwitchEditState(true);
        }

        /// <summary>
        /// To Apply the changes to current Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The checks run in order and the first failure shows its message and stops. Network
            // ID, country, a full security key and mesh type are checked for every node; date and
            // time, brand, panel type and daylight savings values only for an FNM225A.
            NodeType objNodeType = (NodeType)Enum.Parse(typeof(NodeType), m_objCurrentNode.GetPropertyValue("NodeType"));

            if (txtNetworkID.Text == string.Empty)
            {
                MessageBox.Show(PopupMessages.S_ENTERNETWORKID, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (cmbCountry.SelectedIndex < 0)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_COUNTRY, ToolGlobals.DisplayMessageType.ERROR);
            }
            else if (!txtSecurityKey.MaskCompleted)
            {
                MessageBox.Show(PopupMessages.S_ENTERSECURITYKEY, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                bool ok = false;
                if (objNodeType == NodeType.FNM225A)
                {
                    if (!dateTimePickerDateTimeSettings.Value.ToString().Equals(string.Empty) && !dateTimePickerOnlyTime.Value.ToString().Equals(string.Empty))
                        ok = true;
                }
                else
                {
                    ok = true;
                }

                if (!ok)
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.DATETIME_INCORRECT, ToolGlobals.DisplayMessageType.ERROR);
                }
                else if (comboBoxMeshNetworkType.SelectedIndex < 0)
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_MESH_NETWORK_TYPE, ToolGlobals.DisplayMessageType.ERROR);
                }
                else if (objNodeType == NodeType.FNM225A && comboBoxFirePanelBrand.SelectedIndex < 0)
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_FIRE_PANEL_BRAND, ToolGlobals.DisplayMessageType.ERROR);
                }
                else if (objNodeType == NodeType.FNM225A && cmbPanelType.SelectedIndex < 0)
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_PANEL_TYPE, ToolGlobals.DisplayMessageType.ERROR);
                }
                else if (objNodeType == NodeType.FNM225A && radioButtonDLEnable.Checked && (textBoxStartWeek.Text.Equals(string.Empty) || textBoxStartMonth.Text.Equals(string.Empty) 
                    || textBoxEndWeek.Text.Equals(string.Empty) || textBoxEndMonth.Text.Equals(string.Empty)))
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.DAY_LIGHT_SAVINGS_TEXTBOXES_EMPTY, ToolGlobals.DisplayMessageType.ERROR);
                }
                else if (objNodeType == NodeType.FNM225A && !ToolGlobals.bUserConfiguredFrequencies 
                    && (ToolGlobals.enumInstallationModeSelected != InstallationMode.BASIC_NEW && ToolGlobals.enumInstallationModeSelected != InstallationMode.BASIC_CONTINUATION))
                {
                    ToolGlobals.DisplayMessageToUser(PopupMessages.CONFIGURE_FREQUENCIES, ToolGlobals.DisplayMessageType.ERROR);
                }
                else
                {
                    // The page returns to view mode and subscribers are notified whether or not
                    // ApplyChanges succeeded.
                    ApplyChanges();
                    SwitchEditState(false);

                    // Subscribers receive the saved node in NodeEventArgs, with this control as
                    // the sender.
                    if (m_ApplyNodeSelect != null)
                    {
                        NodeListViewer.NodeEventArgs args = new NodeListViewer.NodeEventArgs(m_objCurrentNode);
                        m_ApplyNodeSelect(this, args);
                    }
                }
            }
        }

        /// <summary>
        /// To enable editing depending on the installation mode and node state
        /// </summary>
        /// <param name="eMode"></param>
        /// <param name="nState"></param>
        private void setEnableDisable(InstallationMode eMode, NodeState nState)
        {
            // In BASIC_NEW mode Network ID becomes writable even outside edit state. In
            // BASIC_CONTINUATION and ADVANCED modes Edit is turned on for factory-fresh and
            // precommissioned nodes. When LoadNodeDefaultData or Discard then calls
            // SwitchEditState(false), Edit is set again from isFormPreComm.
            if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
            {
                txtNetworkID.ReadOnly = false;
            }
            else if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_CONTINUATION)
            {
                if (nState == NodeState.FN_FACTORYFRESH || nState == NodeState.FN_PRECOMMISSIONED)
                {
                    btnEdit.Enabled = true;
                }
            }
            else if (ToolGlobals.enumInstallationModeSelected == InstallationMode.ADVANCED)
            {
                if (nState == NodeState.FN_FACTORYFRESH || nState == NodeState.FN_PRECOMMISSIONED)
                {
                    btnEdit.Enabled = true;
                }
            }
        }

        /// <summary>
        /// To Discard the changes to current Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnDiscard_Click(object sender, EventArgs e)
        {
            // Edits reach the node only through ApplyChanges, so reloading from the node restores
            // the values last saved.
            LoadNodeData();
            SwitchEditState(false);
        }

        /// <summary>
        /// To Retrieve Data From Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnRetrieve_Click(object sender, EventArgs e)
        {
            // Sets NodeListViewer.bExitFlag while the modal progress dialog runs and clears it in
            // finally, even if it was already set before the click. Any exception is swallowed.
            // The dialog gets function code Retrieve (2) together with this control, the manager,
            // the container and the node.
            try
            {
                if (!NodeListViewer.bExitFlag)
                    NodeListViewer.bExitFlag = true;

                progress = new DisplayProgress();

                progress.Function = Retrieve;
                progress.NodeProperty = this;
                progress.NodeManager = m_objNodeManager;
                progress.MainContainer = this.ParentForm as MainContainer;
                progress.CurrentNode = m_objCurrentNode;
                progress.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                if (NodeListViewer.bExitFlag)
                    NodeListViewer.bExitFlag = false;
            }
        }

        /// <summary>
        /// To Reset Data for the Current Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                if (!NodeListViewer.bExitFlag)
                    NodeListViewer.bExitFlag = true;

                // Reset runs only for precommissioned, operational or commissioned nodes. For any
                // other state the click only toggles the exit flag.
                string state = m_objCurrentNode.GetPropertyValue("NodeState");
                if (NodeState.FN_PRECOMMISSIONED == (NodeState)Enum.Parse(typeof(NodeState), state)
                    || NodeState.FN_OPERATIONAL == (NodeState)Enum.Parse(typeof(NodeState), state)
                    || NodeState.FN_COMMISSIONED == (NodeState)Enum.Parse(typeof(NodeState), state))
                {
                    progress = new DisplayProgress();

                    progress.Function = Reset;
                    progress.NodeProperty = this;
                    progress.NodeManager = m_objNodeManager;
                    progress.MainContainer = this.ParentForm as MainContainer;
                    progress.CurrentNode = m_objCurrentNode;
                    progress.ShowDialog();

                }
            }
            catch
            {
            }
            finally
            {
                if (NodeListViewer.bExitFlag)
                    NodeListViewer.bExitFlag = false;
            }
        }

        /// <summary>
        /// Generates the autogenerate
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnAutoGenerate_Click(object sender, EventArgs e)
        {
            // Fills only the text box; the node keeps its old key until Save Profile. The text
            // change marks the page as modified.
            txtSecurityKey.Text = ToolGlobals.GenerateHex();
        }

        /// <summary>
        /// To Configure the Current 
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnConfigure_Click(object sender, EventArgs e)
        {
            // Records that the dialog was opened from the node page. The dialog is given the
            // current advanced settings, the frequency list and the configuration manager.
            ToolGlobals.enumNavigatedFromWhichConfigButtonClick = NavigatedFromWhichConfigButtonClick.NODE_PAGE;
            AdvancedProfile consolidatedSettingsUserControl = new AdvancedProfile(m_objCurrentAdvSettigs, m_objCurrentFreqSettings, PreCommPlugin.PlugInInstance.ConfigManager);

            if (consolidatedSettingsUserControl.ShowDialog(this) == DialogResult.OK)
            {
                // OK marks frequencies as configured even when nothing changed. The page counts as
                // modified only if the returned profile differs from the stored one; Cancel
                // changes nothing.
                ToolGlobals.bUserConfiguredFrequencies = true;
                // The profile is a struct, so object.Equals compares it field by field.
                if (object.Equals(m_objCurrentAdvSettigs, consolidatedSettingsUserControl.SelectedAdvProfile))
                    return;
                m_objCurrentAdvSettigs = consolidatedSettingsUserControl.SelectedAdvProfile;
                // Set The Data Modifed to true
                isDataModified = true;

            }
        }

        /// <summary>
        /// To Send  The Current NodeProfile To Node
        /// </summary>
        /// <param name="sender">Prime Object</param>
        /// <param name="e">Event argument</param>
        private void btnSend_Click(object sender, EventArgs e)
        {

            // These checks cover every node type, unlike Save, which applies the FNM225A-only checks
            // just to the FNM225A.
            if (txtNetworkID.Text == string.Empty)
            {
                MessageBox.Show(PopupMessages.S_ENTERNETWORKID, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (cmbCountry.SelectedIndex < 0)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_COUNTRY, ToolGlobals.DisplayMessageType.ERROR);
            }
            else if (!txtSecurityKey.MaskCompleted)
            {
                MessageBox.Show(PopupMessages.S_ENTERSECURITYKEY, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (cmbPanelType.SelectedIndex < 0)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_PANEL_TYPE, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else if (dateTimePickerDateTimeSettings.Value.ToString().Equals(string.Empty) || dateTimePickerOnlyTime.Value.ToString().Equals(string.Empty))
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.DATETIME_INCORRECT, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else if (comboBoxMeshNetworkType.SelectedIndex < 0)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_MESH_NETWORK_TYPE, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else if (comboBoxFirePanelBrand.SelectedIndex < 0)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_FIRE_PANEL_BRAND, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else if (this.radioButtonDLEnable.Checked && (textBoxStartWeek.Text.Equals(string.Empty) || textBoxStartMonth.Text.Equals(string.Empty) || textBoxEndWeek.Text.Equals(string.Empty) || textBoxEndMonth.Text.Equals(string.Empty)))
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.DAY_LIGHT_SAVINGS_TEXTBOXES_EMPTY, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else if (!ToolGlobals.bUserConfiguredFrequencies)
            {
                ToolGlobals.DisplayMessageToUser(PopupMessages.CONFIGURE_FREQUENCIES, ToolGlobals.DisplayMessageType.ERROR);
                return;
            }
            else
            {
                
                // Send passes the node as last saved to UpdateProfile; values edited but not yet
                // saved with Save Profile are not written into it here. The progress dialog opens
                // only if UpdateProfile returns true, and the default cursor is restored in either
                // case.
                this.Cursor = Cursors.WaitCursor;
                MainContainer objContainer = this.ParentForm as MainContainer;
                if (objContainer.UpdateProfile(m_objCurrentNode))
                {
                
                    // Sent the Display Progress
                    progress = new DisplayProgress();

                    progress.Function = Send;
                    progress.NodeProperty = this;
                    progress.NodeManager = m_objNodeManager;
                    progress.MainContainer = this.ParentForm as MainContainer;
                    progress.CurrentNode = m_objCurrentNode;
                    progress.ShowDialog();

                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// To Deal with Panel State
        /// </summary>
        public void AfterSendCompleted()
        {
            // Shows precommissioned and factory-fresh states by their display strings and any
            // other state as the raw stored string. Then Reset is enabled, Retrieve is enabled
            // except in BASIC_NEW mode, and Edit is disabled.
            string data = m_objCurrentNode.GetPropertyValue("NodeState");
            if (data != null)
            {
                if (data == NodeState.FN_PRECOMMISSIONED.ToString())
                {
                    txtNodeState.Text = ControlStrings.PRECOMMISSION;
                }
                else if (data == NodeState.FN_FACTORYFRESH.ToString())
                {
                    txtNodeState.Text = ControlStrings.FACTORYFRESH;
                }
                else
                {
                    txtNodeState.Text = data;
                }
            }
            btnReset.Enabled = true;
            if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
            {
                btnRetrieve.Enabled = false;
            }
            else
            {
                btnRetrieve.Enabled = true;
            }
            btnEdit.Enabled = false;
        }

        /// <summary>
        /// To Deal with Panel State
        /// </summary>
        public void AfterResetCompleted()
        {
            string data = m_objCurrentNode.GetPropertyValue("NodeState");
            string val = string.Empty;

            if (data != null)
            {
                // Enum.Parse turns the stored text, including a numeric form, into the member name
                // before comparing, so a state stored as a number is shown by its name. Afterwards
                // Reset and Retrieve are off and Edit is on.
                val = Enum.Parse(typeof(NodeState), data).ToString();

                if (val == NodeState.FN_PRECOMMISSIONED.ToString())
                {
                    txtNodeState.Text = ControlStrings.PRECOMMISSION;
                }
                else if (val == NodeState.FN_FACTORYFRESH.ToString())
                {
                    txtNodeState.Text = ControlStrings.FACTORYFRESH;
                }
                else
                {
                    txtNodeState.Text = val;
                }

            }
            btnReset.Enabled = false;
            if (ToolGlobals.enumInstallationModeSelected == InstallationMode.BASIC_NEW)
            {
                btnRetrieve.Enabled = false;
            }
            else
            {
                btnRetrieve.Enabled = false;
            }
            btnEdit.Enabled = true;
        }

        private void txtSecurityKey_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
        }

        private void radioButtonDLEnable_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDayLightSavingTextboxes(true);
        }

        private void radioButtonDLDisable_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDayLightSavingTextboxes(false);
        }

        /// <summary>
        /// Sets all four daylight savings week and month combos together. SwitchEditState also sets
        /// these combos directly.
        /// </summary>
        private void EnableDisableDayLightSavingTextboxes(bool bEnable)
        {
            this.textBoxStartWeek.Enabled = bEnable;
            this.textBoxStartMonth.Enabled = bEnable;
            this.textBoxEndWeek.Enabled = bEnable;
            this.textBoxEndMonth.Enabled = bEnable;
        }

        private void textBoxStartWeek_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxStartWeek_KeyPress(object sender, KeyPressEventArgs e)
        {
            string METHOD_NAME = "textBoxStartWeek_KeyPress";

            try
            {
                bool numKeyPressed = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long testValue;
                bool valueInRange = true;


                string currentTextBoxValue = textBoxStartWeek.Text;

                currentTextBoxValue = currentTextBoxValue.Insert(textBoxStartWeek.SelectionStart, e.KeyChar.ToString());

                if (long.TryParse(currentTextBoxValue, out testValue))
                {
                    if (testValue > 0xFFFF)
                    {
                        valueInRange = false;
                    }
                }

                if ((!numKeyPressed || !valueInRange) && e.KeyChar.ToString() != "\b")
                {
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, exp.Message, enmExceptionType.CRITICAL, "");
            }
        }

        private void textBoxEndWeek_KeyPress(object sender, KeyPressEventArgs e)
        {
            string METHOD_NAME = "textBoxEndWeek_KeyPress";

            try
            {
                bool numKeyPressed = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long testValue;
                bool valueInRange = true;


                string currentTextBoxValue = textBoxEndWeek.Text;

                currentTextBoxValue = currentTextBoxValue.Insert(textBoxEndWeek.SelectionStart, e.KeyChar.ToString());

                if (long.TryParse(currentTextBoxValue, out testValue))
                {
                    if (testValue > 0xFFFF)
                    {
                        valueInRange = false;
                    }
                }

                if ((!numKeyPressed || !valueInRange) && e.KeyChar.ToString() != "\b")
                {
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, exp.Message, enmExceptionType.CRITICAL, "");
            }
        }

        private void textBoxStartMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            string METHOD_NAME = "textBoxStartMonth_KeyPress";

            try
            {
                bool numKeyPressed = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long testValue;
                bool valueInRange = true;


                string currentTextBoxValue = textBoxStartMonth.Text;

                currentTextBoxValue = currentTextBoxValue.Insert(textBoxStartMonth.SelectionStart, e.KeyChar.ToString());

                if (long.TryParse(currentTextBoxValue, out testValue))
                {
                    if (testValue > 0xFFFF)
                    {
                        valueInRange = false;
                    }
                }

                if ((!numKeyPressed || !valueInRange) && e.KeyChar.ToString() != "\b")
                {
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, exp.Message, enmExceptionType.CRITICAL, "");
            }
        }

        private void textBoxEndMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            string METHOD_NAME = "textBoxEndMonth_KeyPress";

            try
            {
                bool numKeyPressed = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long testValue;
                bool valueInRange = true;


                string currentTextBoxValue = textBoxEndMonth.Text;

                currentTextBoxValue = currentTextBoxValue.Insert(textBoxEndMonth.SelectionStart, e.KeyChar.ToString());

                if (long.TryParse(currentTextBoxValue, out testValue))
                {
                    if (testValue > 0xFFFF)
                    {
                        valueInRange = false;
                    }
                }

                if ((!numKeyPressed || !valueInRange) && e.KeyChar.ToString() != "\b")
                {
                    e.Handled = true;
                }
            }
            catch (Exception exp)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, METHOD_NAME, exp.Message, enmExceptionType.CRITICAL, "");
            }
        }

        private void txtDeviceNo_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtDeviceNo_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the panel types for the brand at the given position in lstFirePanelBrandConfig
        /// and clears the selection. A negative or out-of-range index, or a brand with no panel
        /// types, leaves the list empty; for example, index 3 with three brand configurations gives
        /// an empty list.
        /// </summary>
        private void ReloadPanelTypes(int nSelectedFirePanelBrandIndex)
        {
            cmbPanelType.Items.Clear();
            if (nSelectedFirePanelBrandIndex >= 0 && regiondetails.lstFirePanelBrandConfig.Count > nSelectedFirePanelBrandIndex)
            {
                if (regiondetails.lstFirePanelBrandConfig[nSelectedFirePanelBrandIndex].lstPanelTypes != null)
                {
                    foreach (KeyDatabaseValueDisplayValue objPanelType in regiondetails.lstFirePanelBrandConfig[nSelectedFirePanelBrandIndex].lstPanelTypes)
                        cmbPanelType.Items.Add(objPanelType.strDisplayValue);
                }
            }
            cmbPanelType.SelectedIndex = -1;
        }

        private void comboBoxFirePanelBrand_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared brand selection (index -1) keeps the current panel type list. Loading a
            // node raises this handler too when LoadNodeData sets the brand text.
            if (((ComboBox)sender).SelectedIndex < 0)
                return;
            ReloadPanelTypes(((ComboBox)sender).SelectedIndex);
        }

        #endregion
    }
}
