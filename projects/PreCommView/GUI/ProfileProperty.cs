/*
 * Shows one profile entity's wireless settings (network ID, security key, transmit power, date and
 * time, daylight saving and frequency band) and lets the user edit, save, copy or send them.
 * ShowProfileData chooses the profile and offers to save pending edits. LoadProfileData then fills
 * the controls with change tracking suppressed, and SetEnabledStates puts the panel back in view
 * mode for the selected installation mode. Edit opens the inputs. Save, Save As and Send to
 * Devices run ValidateControls, write the controls back through an ApplyChanges overload and raise
 * UpdateNetworkID. These paths share the current profile, the dirty flag and the frequency list,
 * and key handlers filter typed input.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
using System.Collections.Generic;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Summary description for ucProfileProperty.
    /// </summary>
    public class ProfileProperty : System.Windows.Forms.UserControl
    {
        #region Event definition for send NetworkID from Profile to Nodes
        /// <summary>
        /// Carries the network ID as the raw text of the ID box, so subscribers get an unparsed
        /// string of up to five digits rather than a number.
        /// </summary>
        public class NetworkIDEventArgs : System.EventArgs
        {
            string strNetworkID = string.Empty;

            public NetworkIDEventArgs(string networkID)
            {
                // Stored once here. NetworkID has no setter, so the value cannot change after the
                // event is raised.
                strNetworkID = networkID;
            }

            public string NetworkID
            {
                get
                {
                    return strNetworkID;
                }
            }

        }

        public delegate void NetworkIDEventHandler(object sender, NetworkIDEventArgs e);
        /// <summary>
        /// Raised after Save, Save As, Send to Devices and the save prompt in ShowProfileData, and
        /// only when the network ID box is not empty. The null check covers the case of no
        /// subscribers.
        /// </summary>
        public event NetworkIDEventHandler UpdateNetworkID = null;
        #endregion

        #region Fields


        #region Variables
        /// <summary>
        /// Passed into the advanced settings dialog as its starting selection and replaced by the
        /// dialog's result only when the two differ. Neither ApplyChanges overload writes it to a
        /// profile.
        /// </summary>
        private Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.AdvancedPrecomDetails m_objCurrentAdvSettigs;
        /// <summary>
        /// Null until a load finds a stored FrequencyBand or the advanced dialog returns OK.
        /// ApplyChanges() treats null or empty as a request for the configured default frequencies.
        /// </summary>
        private List<Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency> m_objCurrentFreqSettings = null;

        private WirelessInterfaces.RegionConfiguration.CountryType m_objSelectedcountry;
        /// <summary>
        /// Region configuration taken from the plugin's configuration manager in the constructor.
        /// The constructor, LoadProfileData, UpdatedProfileName and ReloadPanelTypes read its fire
        /// panel brand list.
        /// </summary>
        private WirelessInterfaces.RegionConfiguration regiondetails;


        /// <summary>
        /// KeyDown sets this and the following KeyPress for the same keystroke reads it. It is
        /// reset on every KeyDown.
        /// </summary>
        bool m_isNonHexNumberEntered = false;
        /// <summary>
        /// Holds an instance of NodeManager. This is used to calling NodeManager Public methods.
        /// </summary>
        private Honeywell.WirelessTool.PreCommView.Managers.NodeManager m_objNodeManager = null;
        /// <summary>
        /// Holds the Data Modification Status.
        /// </summary>
        bool isDataModified = false;
        /// <summary>
        /// While true, DataModeifed_TextChanged ignores changes. Only LoadProfileData sets it.
        /// </summary>
        bool isSkipDataModifed = false;
        /// <summary>
        /// Passed as the source name with every exception logged through the plugin's exception
        /// manager, together with a per-method name string.
        /// </summary>
        string strFileName = "ProfileProperty.cs";

        #endregion

        #region Private instance variables


        private System.Windows.Forms.Label lblProfileName;
        private System.Windows.Forms.TextBox txtNetworkID;
        private System.Windows.Forms.Label lblSecurityKey;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblNetworkID;
        private System.Windows.Forms.Label lblRegion;
        private System.Windows.Forms.TextBox txtRegion;
        private System.Windows.Forms.ComboBox cmbCountry;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDiscard;
        private System.Windows.Forms.MaskedTextBox txtSecurityKey;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAutoGenerate;
        private System.Windows.Forms.ToolTip toolTipProfile;
        private System.Windows.Forms.Button btnSendToDevices;
        private System.Windows.Forms.Button btnSaveAs;
        /// <summary>
        /// Prefix of the two-line profile label. The constructor and LoadProfileData fill it from
        /// the first configured brand, but the stored-values load and UpdatedProfileName replace it
        /// with a fixed literal.
        /// </summary>
        public string strFirePanelBrandInstalled = "";
        /// <summary>
        /// Holds an instance of Current Profie.
        /// </summary>
        private Entity m_objCurrentProfile = null;


        private System.Windows.Forms.Label lblDateTimeSettings;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateTimeSettings;
        private System.Windows.Forms.Label lblMeshNetworkType;
        private System.Windows.Forms.ComboBox comboBoxMeshNetworkType;
        private System.Windows.Forms.GroupBox groupBoxDayLightSavingsEnableDisable;
        private System.Windows.Forms.RadioButton radioButtonDLDisable;
        private System.Windows.Forms.RadioButton radioButtonDLEnable;
        private System.Windows.Forms.Label labelDayLightSavings;
        private System.Windows.Forms.ComboBox comboBoxFirePanelBrand;
        private System.Windows.Forms.Label labelFirePanelBrand;
        private System.Windows.Forms.Label labelEndMonth;
        private System.Windows.Forms.Label labelStartMonth;
        private System.Windows.Forms.Label labelEndWeek;
        private System.Windows.Forms.Label labelStartWeek;
        private System.Windows.Forms.DateTimePicker dateTimePickerOnlyTime;
        private Label lblPanelType;
        private ComboBox cmbPanelType;
        private ComboBox textBoxStartWeek;
        private ComboBox textBoxEndWeek;
        private ComboBox textBoxEndMonth;
        private ComboBox textBoxStartMonth;
        /// <summary>
        /// When true, the mesh type combo is always disabled, loads show "Class B" whatever is
        /// stored, and the constructor preselects the item at index 2. ApplyChanges still saves
        /// whatever item is selected.
        /// </summary>
        private bool bHardcodeMeshNetworkTypeToClassB = true;
        private GroupBox groupBox2;
        private Label lblTxPower;
        private ComboBox cbxTxPower;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #endregion

        #region C'tor and d'tor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ProfileProperty()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ToolGlobals.EnalbleOrDisableToolbarItems(true);

            // Keeps the vertical scroll bar shown. With AutoScroll set in InitializeComponent,
            // this lets the 555-pixel-high layout scroll inside a smaller host.
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = true;
            // Must be assigned before the brand lookup at the end of the constructor and before
            // any LoadProfileData call, since both dereference it.
            regiondetails = PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails;
            // With the Class B flag set, the mesh combo's index moves from -1 to 2 here, which
            // raises SelectedIndexChanged. DataModeifed_TextChanged then sets isDataModified and
            // enables Save and Discard, and the first LoadProfileData clears the flag and disables
            // Save again.
            LoadMeshNetworkTypeComboItems();
            // Adding the button to the key box's Controls makes it a child of that box, so it
            // docks inside the box's right edge. The cursor is set explicitly because a child
            // otherwise inherits the text box's I-beam.
            this.Controls.Remove(btnAutoGenerate);
            btnAutoGenerate.Dock = DockStyle.Right;
            // The designer caption and 75-pixel width are replaced so the button fits inside the
            // key box. Its tooltip stays as set in InitializeComponent.
            btnAutoGenerate.Text = "...";
            btnAutoGenerate.Width = 25;

            txtSecurityKey.Controls.Add(btnAutoGenerate);
            btnAutoGenerate.Cursor = Cursors.Arrow;

            // Five digits covers the network ID range 0 to 65535. txtNetworkID_KeyPress enforces
            // the upper bound.
            txtNetworkID.MaxLength = 5;

            // All four are DropDownList combos, so their values come from the designer item lists:
            // Week 1 to Last Week for weeks, March to May for the start month and September to
            // November for the end month.
            textBoxEndMonth.MaxLength = 3;
            textBoxStartMonth.MaxLength = 3;
            textBoxEndWeek.MaxLength = 3;
            textBoxStartWeek.MaxLength = 3;

            //Toggle the send to devices button based on the installation mode selected
            ToggleSendToDevices();

            // Uses the first configured brand's display value. It is skipped when the list is null
            // or empty, leaving the field empty.
            if ((regiondetails.lstFirePanelBrandConfig != null) && (regiondetails.lstFirePanelBrandConfig.Count > 0))
                strFirePanelBrandInstalled = regiondetails.lstFirePanelBrandConfig[0].kdvdvFirePanelBrand.strDisplayValue;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Rebuilds the mesh type list from the display values of ToolGlobals.dctMeshNetworkTypes,
        /// filling the shared dictionary only when it is null or empty. With the Class B flag set,
        /// the list must hold at least three entries, or the SelectedIndex assignment throws from
        /// the constructor.
        /// </summary>
        private void LoadMeshNetworkTypeComboItems()
        {
            // Clearing first means the item count test below holds on every call, so the list is
            // refilled from the dictionary each time.
            comboBoxMeshNetworkType.Items.Clear();

            if ((comboBoxMeshNetworkType != null) && (comboBoxMeshNetworkType.Items != null) &&
                (comboBoxMeshNetworkType.Items.Count == 0))
            {
                if (comboBoxMeshNetworkType.Items.Count == 0)
                {
                    // The dictionary lives on ToolGlobals and is shared. The first caller to find
                    // it empty fills it, and later callers reuse it.
                    if ((ToolGlobals.dctMeshNetworkTypes == null) ||
                        (ToolGlobals.dctMeshNetworkTypes.Count == 0))
                    {
                        ToolGlobals.GetMeshNetworkTypesDictionary();
                    }

                    // Display values are copied in the dictionary's enumeration order, so item
                    // positions follow that order, including the index 2 chosen below.
                    string[] strMeshNetworkTypeArray = new string[ToolGlobals.dctMeshNetworkTypes.Count];
                    ToolGlobals.dctMeshNetworkTypes.Values.CopyTo(strMeshNetworkTypeArray, 0);

                    comboBoxMeshNetworkType.Items.AddRange(strMeshNetworkTypeArray);
                }

                if (bHardcodeMeshNetworkTypeToClassB)
                {
                    // This selects by position, while LoadProfileData selects by the text Class B.
                    // The two pick the same item only when the third display value is that text.
                    comboBoxMeshNetworkType.SelectedIndex = 2;
                }
                else
                {
                    // Without the flag nothing is preselected, and ValidateControls then requires
                    // a choice before any save.
                    comboBoxMeshNetworkType.SelectedIndex = -1;
                }
            }

        }

        /// <summary>
        /// Fills the brand list once from the display values of ToolGlobals.dctFirePanelBrands and
        /// leaves nothing selected. A list that already has items is left as it is.
        /// </summary>
        private void LoadFirePanelBrandComboItems()
        {
            if ((comboBoxFirePanelBrand != null) && (comboBoxFirePanelBrand.Items != null) &&
                (comboBoxFirePanelBrand.Items.Count == 0))
            {
                if (comboBoxFirePanelBrand.Items.Count == 0)
                {
                    if ((ToolGlobals.dctFirePanelBrands == null) ||
                        (ToolGlobals.dctFirePanelBrands.Count == 0))
                    {
                        ToolGlobals.GetFirePanelBrandsDictionary();
                    }

                    string[] strFirePanelBrandArray = new string[ToolGlobals.dctFirePanelBrands.Count];
                    ToolGlobals.dctFirePanelBrands.Values.CopyTo(strFirePanelBrandArray, 0);

                    comboBoxFirePanelBrand.Items.AddRange(strFirePanelBrandArray);
                }

                comboBoxFirePanelBrand.SelectedIndex = -1;
            }

        }
        /// <summary>
        /// Read-only view of the profile being shown. Only ShowProfileData and a successful Save As
        /// change it.
        /// </summary>
        public ToolFramework.Entity CurrentProfile
        {
            get
            {
                return (m_objCurrentProfile);
            }
        }

        #region public methods

        /// <summary>
        /// Sets the NodeManager instance used by this control.
        /// </summary>
        /// <param name="mgr">NodeManager instance</param>
        public void Initialize(Honeywell.WirelessTool.PreCommView.Managers.NodeManager mgr)
        {
            // A null manager is ignored, and any previously set manager is kept.
            if (mgr != null)
            {
                m_objNodeManager = mgr;
            }
        }

        /// <summary>
        /// Event handler for Advanced settings button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfigure_Click(object sender, System.EventArgs e)
        {
            // Records in shared state that the advanced dialog was opened from the profile page,
            // before the dialog is created.
            ToolGlobals.enumNavigatedFromWhichConfigButtonClick = NavigatedFromWhichConfigButtonClick.PROFILE_PAGE;
            // The dialog starts from the current advanced settings and frequency list. The list
            // may be null when the loaded profile had no stored band.
            AdvancedProfile advform = new AdvancedProfile(m_objCurrentAdvSettigs, m_objCurrentFreqSettings, PreCommPlugin.PlugInInstance.ConfigManager);
            if (advform.ShowDialog(this) == DialogResult.OK)
            {
                // Only a change of the advanced profile marks the panel dirty. The frequency list
                // is replaced on every OK, and the next ApplyChanges writes it.
                if (!m_objCurrentAdvSettigs.Equals(advform.SelectedAdvProfile))
                {
                    m_objCurrentAdvSettigs = advform.SelectedAdvProfile;
                    isDataModified = true;
                }
                m_objCurrentFreqSettings = advform.SelectedFrequency;
            }
        }

        /// <summary>
        /// Toggle the Send to Devices button depending upon the installation mode selected
        /// </summary>

        public void ToggleSendToDevices()
        {
            MainContainer objMainContainer = this.ParentForm as MainContainer;
        }

        /// <summary>
        /// Sets the Profile to be viewed/inpu tfor properties
        /// </summary>
        /// <param name="profile">Profile object</param>
        public bool ShowProfileData(ToolFramework.Entity profile)
        {
            // Starts true so that, when nothing is pending, the method goes straight to loading
            // the new profile.
            bool bFlag = true;

            // A null profile is rejected before any prompt. The current profile, its controls and
            // any unsaved edits are left unchanged.
            if (profile == null)
                return false;

            // Selecting the profile already shown again returns success without prompting or
            // reloading, so edits in progress stay on screen.
            if (profile == m_objCurrentProfile)
                return true;

            // The prompt appears only when edits are pending and there is a profile to save them
            // into.
            if (isDataModified && (m_objCurrentProfile != null))
            {
                DialogResult result = MessageBox.Show(PopupMessages.S_SAVEPROFILEINFORMATION, ToolGlobals.ToolName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Yes writes the controls into the outgoing profile through ApplyChanges(),
                    // which does not run ValidateControls. On failure bFlag stays false, so the
                    // old profile remains current and nothing is loaded.
                    bFlag = ApplyChanges();
                    if (!bFlag)
                    {
                        MessageBox.Show("The profile could not be saved. Please check the values and retry.","Wireless Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        if (txtNetworkID.Text != string.Empty)
                        {
                            // Listeners are told the saved ID only after a successful write.
                            if (UpdateNetworkID != null)
                                UpdateNetworkID(this, new NetworkIDEventArgs(txtNetworkID.Text));
                        }
                }
                else if (result == DialogResult.No)
                {
                    // No abandons the pending edits: the new profile is loaded over them and the
                    // load clears isDataModified.
                    bFlag = true;
                }
                else
                {
                    // Cancel returns false, leaving the old profile current with its edits and its
                    // edit state intact.
                    bFlag = false;
                }
            }
            if (bFlag)
            {
                // The profile is assigned before loading, so if LoadProfileData fails it is still
                // current and the panel stays in its previous enabled state.
                m_objCurrentProfile = profile;
                bFlag = LoadProfileData();
                if (bFlag)
                {
                    // View mode is applied only after a successful load. SetEnabledStates(false)
                    // then disables the inputs and enables Edit and Send to Devices.
                    SetEnabledStates(false);
                }
            }
            return bFlag;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sets the Enabled State of the input controls in Prcom.
        /// </summary>
        private void SetEnabledStateOfInputControls(bool bInputtingAllowed)
        {
            // Common settings controls for all 3 modes
            txtNetworkID.Enabled = bInputtingAllowed;
            // Transmit power follows the same flag as the network ID. The basic modes call this
            // with false and then turn on only the ID box.
            cbxTxPower.Enabled = bInputtingAllowed;

            txtSecurityKey.Enabled = bInputtingAllowed;
            // The generate button sits inside the key box, so it is switched together with it.
            btnAutoGenerate.Enabled = bInputtingAllowed;
            dateTimePickerDateTimeSettings.Enabled = bInputtingAllowed;
            dateTimePickerOnlyTime.Enabled = bInputtingAllowed;

            // With the Class B flag set, the mesh type combo stays disabled even in edit mode.
            if (bHardcodeMeshNetworkTypeToClassB)
            {
                comboBoxMeshNetworkType.Enabled = false;
            }
            else
            {
                comboBoxMeshNetworkType.Enabled = bInputtingAllowed;
            }
            radioButtonDLDisable.Enabled = bInputtingAllowed;
            radioButtonDLEnable.Enabled = bInputtingAllowed;
            textBoxEndMonth.Enabled = bInputtingAllowed;
            textBoxEndWeek.Enabled = bInputtingAllowed;
            textBoxStartMonth.Enabled = bInputtingAllowed;
            textBoxStartWeek.Enabled = bInputtingAllowed;

            btnConfigure.Enabled = bInputtingAllowed;
            // This overrides the four assignments above: the week and month combos are enabled
            // only in edit mode with daylight saving enabled. For example, edit mode with Disable
            // checked leaves them disabled.
            if (bInputtingAllowed && radioButtonDLEnable.Checked)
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
        }

        /// <summary>
        /// (Enables/ )Sets the Enabled State of the buttons in Prcom.
        /// </summary>
        private void SetEnabledStateOfButtons(bool bInputtingAllowed)
        {
            //Start, save , discard buttons for all modes
            btnEdit.Enabled = !bInputtingAllowed;
            // Edit and Send to Devices are available only in view mode, and Save, Save As and
            // Discard only in edit mode, so this method never enables the two groups together.
            btnSendToDevices.Enabled = !bInputtingAllowed;
            btnSave.Enabled = bInputtingAllowed;
            btnSaveAs.Enabled = bInputtingAllowed;
            btnDiscard.Enabled = bInputtingAllowed;
        }

        /// <summary>
        /// Sets the Enabled State of the controls. Depending upon the installation modes selected
        /// </summary>
        private void SetEnabledStates(bool bInputtingAllowed)
        {
            // Installation modes without a case here leave every control's state as it was.
            switch (ToolGlobals.enumInstallationModeSelected)
            {
                case InstallationMode.BASIC_NEW:
                    if (bInputtingAllowed)
                    {
                        // In the basic modes, editing opens only the network ID box. Key, power,
                        // date and time, daylight saving and the advanced button stay disabled.
                        SetEnabledStateOfInputControls(false);
                        txtNetworkID.Enabled = true;
                        SetEnabledStateOfButtons(true);
                    }
                    else
                    {
                        SetEnabledStateOfInputControls(false);
                        txtNetworkID.Enabled = false;
                        // On leaving edit mode in the basic modes, transmit power is forced to the
                        // first list entry ("20"). ShowProfileData calls this after
                        // LoadProfileData, so in these modes the stored power is never what is
                        // displayed. cbxTxPower has no change handler, so this does not mark the
                        // profile dirty.
                        cbxTxPower.SelectedIndex = 0;
                        SetEnabledStateOfButtons(false);
                    }
                    break;
                // Same behaviour as BASIC_NEW, including the transmit power reset on leaving edit
                // mode.
                case InstallationMode.BASIC_CONTINUATION:
                    if (bInputtingAllowed)
                    {
                        SetEnabledStateOfInputControls(false);
                        txtNetworkID.Enabled = true;
                        SetEnabledStateOfButtons(true);
                    }
                    else
                    {
                        SetEnabledStateOfInputControls(false);
                        txtNetworkID.Enabled = false;
                        cbxTxPower.SelectedIndex = 0;
                        SetEnabledStateOfButtons(false);
                    }
                    break;
                case InstallationMode.ADVANCED:
                    if (bInputtingAllowed)
                    {
                        // Advanced mode opens every input handled by
                        // SetEnabledStateOfInputControls, except the mesh type combo while the
                        // Class B flag is set.
                        SetEnabledStateOfInputControls(true);
                        SetEnabledStateOfButtons(true);
                    }
                    else
                    {
                        SetEnabledStateOfInputControls(false);
                        SetEnabledStateOfButtons(false);
                    }
                    // Focus is requested both on entering and on leaving edit mode. When the box
                    // has just been disabled it cannot take focus, and the call has no effect.
                    txtNetworkID.Focus();
                    break;

            }
        }

        /// <summary>
        /// Loads Profile data in to the user interface. 
        /// </summary>
        public bool LoadProfileData()
        {
            // Stays false unless the whole load finishes without an exception.
            bool bFlag = false;
            // This suppresses DataModeifed_TextChanged while controls are filled from code, so
            // loading never marks the profile dirty. It is reset after the try/catch, so it is
            // also cleared when loading fails.
            isSkipDataModifed = true;
            string strLoadProfileData = "LoadProfileData";
            // With no current profile, the first GetPropertyValue call throws and the catch below
            // returns false.
            try
            {
                // The brand prefix is refreshed from configuration on every load, before the two
                // branches decide what the label shows.
                if ((regiondetails.lstFirePanelBrandConfig != null) && (regiondetails.lstFirePanelBrandConfig.Count > 0))
                    strFirePanelBrandInstalled = regiondetails.lstFirePanelBrandConfig[0].kdvdvFirePanelBrand.strDisplayValue;
                // A NetworkID property that is present but empty is treated as a blank profile,
                // and the defaults below are shown. A null NetworkID falls through to the
                // stored-values branch.
                if (m_objCurrentProfile.GetPropertyValue("NetworkID") != null && m_objCurrentProfile.GetPropertyValue("NetworkID").Length == 0)
                {
                    // Builds a two-line label: the brand on the first line and "Profile: " plus
                    // the name on the second. For brand B and name P1 it reads B, then Profile:
                    // P1.
                    lblProfileName.Text = strFirePanelBrandInstalled + "\nProfile: " + m_objCurrentProfile.GetPropertyValue("Name");
                    txtRegion.Text = "NA";
                    // The key is taken from the profile even here. If it is empty, the mask stays
                    // incomplete and ValidateControls rejects it until a key is typed or
                    // generated.
                    txtSecurityKey.Text = m_objCurrentProfile.GetPropertyValue("SecurityKey");
                    txtNetworkID.Text = "";
                    // Assigning Text to a DropDownList combo selects the item with that text. The
                    // resulting SelectedIndexChanged is ignored because isSkipDataModifed is set.
                    comboBoxMeshNetworkType.Text = "Class B";
                    // Setting Checked in code raises the radios' CheckedChanged handlers, which
                    // adjust the week and month combos. It does not raise their Click handlers, so
                    // the profile is not marked dirty.
                    radioButtonDLEnable.Checked = false;
                    radioButtonDLDisable.Checked = true;

                    try
                    {
                        // Clears the power selection so a blank profile has no power until one is
                        // chosen. In the basic modes, the SetEnabledStates(false) that
                        // ShowProfileData runs afterwards selects index 0 again.
                        cbxTxPower.SelectedIndex = -1;
                    }
                    catch (Exception)
                    {
                    }
                }

                else

                if (m_objCurrentProfile != null)
                {
                    // In this branch the label prefix is always "HFS", replacing the configured
                    // brand read above.
                    strFirePanelBrandInstalled = "HFS";

                    // Same two-line label format as the blank-profile branch, using the literal
                    // prefix set just above.
                    lblProfileName.Text = strFirePanelBrandInstalled + "\nProfile: " + m_objCurrentProfile.GetPropertyValue("Name");

                    string strData = string.Empty;


                    // From here on, each control is overwritten only when the stored value is
                    // non-empty. An empty stored value leaves the control showing what the
                    // previously loaded profile put there.
                    strData = m_objCurrentProfile.GetPropertyValue("Region");
                    if (strData != string.Empty)
                    {
                        txtRegion.Text = strData;
                    }
                    else
                    {
                        // Region is the exception to the rule above: an empty stored region shows
                        // NA instead of keeping the previous text.
                        txtRegion.Text = "NA";
                    }

                    strData = m_objCurrentProfile.GetPropertyValue("SecurityKey");
                    if (strData != string.Empty)
                    {
                        txtSecurityKey.Text = strData;
                    }

                    strData = m_objCurrentProfile.GetPropertyValue("NetworkID");
                    if (strData != string.Empty)
                    {
                        txtNetworkID.Text = strData;
                    }


                    // The stored mesh type only decides whether the combo is touched. With the
                    // Class B flag set, its value is not used.
                    strData = m_objCurrentProfile.GetPropertyValue("MeshNetworkType");
                    if (strData != string.Empty)
                    {
                        if (bHardcodeMeshNetworkTypeToClassB)
                        {
                            comboBoxMeshNetworkType.Text = "Class B";
                        }
                        else
                        {
                            // Stored values are database strings and need ToolGlobals' mapping to
                            // the display strings the combo holds.
                            comboBoxMeshNetworkType.Text = ToolGlobals.GetMeshNetworkTypeDisplayStringFromDatabaseString(strData);
                        }
                    }

                    strData = m_objCurrentProfile.GetPropertyValue("DayLightSavingsEnable");
                    if (strData != string.Empty)
                    {
                        // Compared case-insensitively against YES, matching the YES and NO that
                        // ApplyChanges() writes. Any other non-empty value selects Disable.
                        if (strData.ToUpper().Equals("YES"))
                        {
                            radioButtonDLEnable.Checked = true;
                            radioButtonDLDisable.Checked = false;
                        }
                        else
                        {
                            radioButtonDLEnable.Checked = false;
                            radioButtonDLDisable.Checked = true;
                        }
                    }

                    // Tx Power preselection
                    strData = m_objCurrentProfile.GetPropertyValue("TransmissionPower");
                    // Unlike the fields above, power is assigned even when the stored value is
                    // empty. The list holds only 20 and 17.
                    cbxTxPower.Text = strData;

                    strData = m_objCurrentProfile.GetPropertyValue("DayLightSavingsStartWeek");
                    // Start week acts as the gate for all four daylight-saving values. When it is
                    // empty, none of the week or month controls are touched.
                    if (strData != string.Empty)
                    {
                        // Weeks and months are stored in database or communication form and
                        // converted to the display strings the combos list.
                        textBoxStartWeek.Text = ToolGlobals.GetDayLightSavingsWeeksDisplayStringFromDatabaseOrCommString(strData);
                        textBoxEndWeek.Text = ToolGlobals.GetDayLightSavingsWeeksDisplayStringFromDatabaseOrCommString(m_objCurrentProfile.GetPropertyValue("DayLightSavingsEndWeek"));
                        textBoxStartMonth.Text = ToolGlobals.GetDayLightSavingsMonthsDisplayStringFromDatabaseOrCommString(m_objCurrentProfile.GetPropertyValue("DayLightSavingsStartMonth"));
                        textBoxEndMonth.Text = ToolGlobals.GetDayLightSavingsMonthsDisplayStringFromDatabaseOrCommString(m_objCurrentProfile.GetPropertyValue("DayLightSavingsEndMonth"));

                        // Brings the combos in line with the radio state loaded above.
                        // ShowProfileData then applies view or edit enabling on top of this.
                        EnableDisableDayLightSavingTextboxes(radioButtonDLEnable.Checked);
                    }

                    // The six date and time parts are stored as separate properties, and only the
                    // day is checked with TryParse. A bad value in any other part throws, and so
                    // does an impossible date (for example Date=31, Month=4). Either case falls
                    // back to DateTime.Now. A non-numeric day skips the block, and both pickers
                    // keep whatever they showed before.
                    try
                    {
                        strData = m_objCurrentProfile.GetPropertyValue("DateTimeSettingsDate");
                        if (strData != string.Empty)
                        {
                            int nTempData = -1;
                            // Only the day is checked here. The other five parts are parsed with
                            // int.Parse inside the try.
                            if (int.TryParse(strData, out nTempData) == true)
                            {
                                int nDate = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsDate"));
                                int nHour = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsHour"));
                                int nMinutes = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsMinutes"));
                                int nMonth = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsMonth"));
                                int nSeconds = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsSeconds"));
                                int nYear = int.Parse(m_objCurrentProfile.GetPropertyValue("DateTimeSettingsYear"));

                                dateTimePickerDateTimeSettings.Value = new DateTime(nYear, nMonth, nDate, nHour, nMinutes, nSeconds);
                                // The time picker gets the full DateTime but its Format is Time,
                                // so only the time shows. ApplyChanges takes year, month and day
                                // from the date picker and hour, minute and second from this one.
                                dateTimePickerOnlyTime.Value = new DateTime(nYear, nMonth, nDate, nHour, nMinutes, nSeconds);
                            }
                        }
                    }
                    catch
                    {
                        // Both pickers fall back to the current time. Their ValueChanged events
                        // are ignored because isSkipDataModifed is still set.
                        dateTimePickerDateTimeSettings.Value = DateTime.Now;
                        dateTimePickerOnlyTime.Value = DateTime.Now;
                    }

                    strData = m_objCurrentProfile.GetPropertyValue("FrequencyBand");
                    if (strData != string.Empty)
                    {
                        string strFreqArray = strData;
                        // The stored band string is turned into the frequency list that
                        // ApplyChanges writes back.
                        m_objCurrentFreqSettings = Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency.GetFrequencyList(strFreqArray);
                    }
                    else
                    {
                        // A profile without a stored band leaves the list null, so the next
                        // ApplyChanges() stores the configured defaults.
                        m_objCurrentFreqSettings = null;
                    }

                }
                // The load leaves view state: nothing pending, Save disabled. A later user edit
                // re-enables Save through DataModeifed_TextChanged.
                isDataModified = false;
                btnSave.Enabled = false;
                bFlag = true;
            }
            catch (Exception e)
            {
                // Load errors are logged as information, not shown to the user. The caller sees
                // false.
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strLoadProfileData, e.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
                bFlag = false;
            }
            isSkipDataModifed = false;
            return bFlag;
        }

        /// <summary>
        /// Apply the changes made in the user interface.
        /// </summary>
        public bool ApplyChanges()
        {
            // Method name passed to the exception manager when a write fails.
            string strApplyChanges = "ApplyChanges";
            bool bFlag = false;
            // Any exception from a property write ends the method with false. Properties written
            // before the failing one keep their new values.
            try
            {
                // Write the data from UI to Profile
                // [1] Region
                m_objCurrentProfile.SetPropertyValue("Region", txtRegion.Text);

                // [2] Security Key
                m_objCurrentProfile.SetPropertyValue("SecurityKey", txtSecurityKey.Text);

                // [3] Network ID
                m_objCurrentProfile.SetPropertyValue("NetworkID", txtNetworkID.Text);

                // [4] Country
                bool FLAG = false;
                FLAG = m_objCurrentProfile.SetPropertyValue("Country", m_objSelectedcountry.ToString());


                // Set changes for TX power
                FLAG = m_objCurrentProfile.PluginPropertyCollection.SetPropertyValue("TransmissionPower", cbxTxPower.Text.ToString());

                // [5] Mesh Network Type
                m_objCurrentProfile.SetPropertyValue("MeshNetworkType",
                    ToolGlobals.GetMeshNetworkTypeDatabaseStringFromDisplayString(comboBoxMeshNetworkType.SelectedItem.ToString()));

                // [6] Day Light Savings
                if (radioButtonDLEnable.Checked)
                {
                    // Uppercase YES and NO match the case-insensitive check in LoadProfileData.
                    m_objCurrentProfile.SetPropertyValue("DayLightSavingsEnable", "YES");
                }
                else
                {
                    m_objCurrentProfile.SetPropertyValue("DayLightSavingsEnable", "NO");
                }

                // [7] Day Light Savings timings
                m_objCurrentProfile.SetPropertyValue("DayLightSavingsStartWeek",
                                ToolGlobals.GetDayLightSavingsWeeksDatabaseOrCommStringFromDisplayString(textBoxStartWeek.Text));
                // The daylight-saving weeks and months are written whether or not daylight saving
                // is enabled, so the choices survive a disable and a later enable.
                m_objCurrentProfile.SetPropertyValue("DayLightSavingsEndWeek",
                                ToolGlobals.GetDayLightSavingsWeeksDatabaseOrCommStringFromDisplayString(textBoxEndWeek.Text));
                m_objCurrentProfile.SetPropertyValue("DayLightSavingsStartMonth",
                                ToolGlobals.GetDayLightSavingsMonthsDatabaseOrCommStringFromDisplayString(textBoxStartMonth.Text));
                m_objCurrentProfile.SetPropertyValue("DayLightSavingsEndMonth",
                                ToolGlobals.GetDayLightSavingsMonthsDatabaseOrCommStringFromDisplayString(textBoxEndMonth.Text));

                // [8] Date Time Settings
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsYear", dateTimePickerDateTimeSettings.Value.Year.ToString());
                // Year, month and day come from the date picker, and hour, minute and second from
                // the time picker. With day 5 on the date picker and 14:30:15 on the time picker,
                // the stored parts are 5, 14, 30 and 15.
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsMonth", dateTimePickerDateTimeSettings.Value.Month.ToString());
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsDate", dateTimePickerDateTimeSettings.Value.Day.ToString());
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsHour", dateTimePickerOnlyTime.Value.Hour.ToString());
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsMinutes", dateTimePickerOnlyTime.Value.Minute.ToString());
                m_objCurrentProfile.SetPropertyValue("DateTimeSettingsSeconds", dateTimePickerOnlyTime.Value.Second.ToString());


                // An empty or never-loaded frequency list is stored as the configuration's
                // DefaultFrequencies rather than as an empty band.
                if (m_objCurrentFreqSettings == null || m_objCurrentFreqSettings.Count == 0)
                {
                    m_objCurrentProfile.SetPropertyValue("FrequencyBand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies);
                }
                else
                {
                    // Serialises the list into the band string that Frequency.GetFrequencyList
                    // parses back in LoadProfileData.
                    m_objCurrentProfile.SetPropertyValue("FrequencyBand", Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency.ToString(m_objCurrentFreqSettings));
                }
                // Only the flag is cleared here. The buttons are left to the caller, which then
                // calls SetEnabledStates.
                isDataModified = false;
                bFlag = true;
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strApplyChanges, e.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Used only by Save As. It writes region, key, ID, country, power, mesh type and frequency
        /// into the given profile. Daylight saving and date/time are not written, so the copy keeps
        /// the values cloned from the current profile's stored data, not the on-screen ones. Power
        /// is written with SetPropertyValue here, unlike ApplyChanges().
        /// </summary>
        private bool ApplyChanges(ToolFramework.Entity profile)
        {
            bool bFlag = false;
            string strApplyChanges = "ApplyChanges";

            // Any exception ends the method with false. The caller then neither adds the profile
            // nor changes the current one.
            try
            {
                // Write the data from UI to Profile
                profile.SetPropertyValue("Region", txtRegion.Text);

                profile.SetPropertyValue("SecurityKey", txtSecurityKey.Text);
                profile.SetPropertyValue("NetworkID", txtNetworkID.Text);
                profile.SetPropertyValue("Country", m_objSelectedcountry.ToString());
                
                // Set changes for TX power
                profile.SetPropertyValue("TransmissionPower", cbxTxPower.Text.ToString());
                // ValidateControls has already required a selected mesh type, so SelectedItem is
                // set when Save As reaches this line.
                profile.SetPropertyValue("MeshNetworkType",
                    ToolGlobals.GetMeshNetworkTypeDatabaseStringFromDisplayString(comboBoxMeshNetworkType.SelectedItem.ToString()));

                // The list is passed as it stands, without the default-frequency substitution that
                // ApplyChanges() makes for a null or empty list.
                profile.SetPropertyValue("FrequencyBand", Honeywell.WirelessTool.WirelessInterfaces.RegionConfiguration.Frequency.ToString(m_objCurrentFreqSettings));
                // Clears the panel's dirty flag even though the profile written is the copy. The
                // original profile keeps its stored values.
                isDataModified = false;
                bFlag = true;
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strApplyChanges, e.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
                bFlag = false;
            }

            return bFlag;
        }

        /// <summary>
        /// Invoked when the data in the controlare modified.
        /// </summary>
        /// <param name="sender">An instance of the control for which the data is modified.</param>
        /// <param name="e">An instance of Event Description.</param>
        private void DataModeifed_TextChanged(object sender, System.EventArgs e)
        {
            string strSender = string.Empty;
             // Wired to TextChanged, SelectedIndexChanged, ValueChanged and the radios' Click
             // events, so a user change to any of those controls marks the data dirty. Changes
             // made during a load pass through with no effect while isSkipDataModifed is set.
             if (!isSkipDataModifed)
            {
                isDataModified = true;
                btnSave.Enabled = true;
                // Discard is enabled together with Save. Save As is not touched here.
                btnDiscard.Enabled = true;
            }
        }

        /// <summary>
        /// Event handler for Edit button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Switches to edit mode without reloading, so the controls keep whatever they showed.
            SetEnabledStates(true);
        }

        /// <summary>
        /// Event handler for send to device button click
        /// </summary>
        private void btnSendToDevices_Click(object sender, EventArgs e)
        {
            try
            {
                // ValidateControls shows its own message for the first failing field, so nothing
                // else happens on failure.
                if (ValidateControls())
                {
                    // NodeListViewer.bExitFlag is a shared static. It is set true before the send
                    // and again in finally.
                    if (NodeListViewer.bExitFlag == false)
                    {
                        NodeListViewer.bExitFlag = true;
                    }
                    // Only a dirty panel is written. An unchanged panel leaves the profile as
                    // stored.
                    if (isDataModified)
                    {
                        ApplyChanges();
                    }
                    // The panel returns to view mode before the event and the send, so the user
                    // cannot edit during them.
                    SetEnabledStates(false);
                    if (txtNetworkID.Text != string.Empty)
                    {
                        if (UpdateNetworkID != null)
                            UpdateNetworkID(this, new NetworkIDEventArgs(txtNetworkID.Text));
                    }

                    // ParentForm is the form hosting this control. When it is not a MainContainer,
                    // nothing is sent.
                    MainContainer objMainContainer = this.ParentForm as MainContainer;
                    if (objMainContainer != null)
                    {
                        objMainContainer.SendProfileToDevices();
                    }

                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every path, including failed validation and exceptions, so bExitFlag
                // always ends true.
                if (NodeListViewer.bExitFlag == false)
                {
                    NodeListViewer.bExitFlag = true;
                }

            }
        }

        /// <summary>
        /// Event handler for Save As button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            // Save As validates the on-screen values before cloning, so an invalid panel creates
            // no copy.
            if (ValidateControls())
            {
                // The clone starts with the current profile's stored values. Only the fields
                // written by ApplyChanges(profile) below take the on-screen values.
                Entity newProfile = m_objCurrentProfile.Clone() as Entity;
                // Assign a new guid for the cloned profile
                newProfile.SetPropertyValue("Id", Guid.NewGuid().ToString());

                DialogResult result = DialogResult.None;
                TextInputForm frm;
                // Prompts again while the user presses OK and IsProfilNameSame returns false for
                // the entered name. Cancel or a true result ends the loop.
                while (true)
                {
                    // A new form is created each round, so each retry starts again from the
                    // default name rather than the rejected entry.
                    frm = new TextInputForm();
                    frm.Text = ControlStrings.NEWPROFILENAME;
                    frm.LabelCaption = ControlStrings.PROFILENAME;
                    // Proposes the COPYOF text joined to the clone's current name, which is still
                    // the original profile's name.
                    frm.TextValue = ControlStrings.COPYOF + newProfile.Name;
                    result = frm.ShowDialog();
                    if (result == DialogResult.OK && Honeywell.WirelessTool.PreCommView.Managers.ProfileManager.Instance.IsProfilNameSame(frm.TextValue) == false)
                        continue;
                    break;
                }

                // Cancelling leaves everything as it was: no copy is stored and the panel stays in
                // edit mode.
                if (result == DialogResult.OK)
                {
                    //Rename the profile
                    newProfile.SetPropertyValue("Name", frm.TextValue);

                    //Apply changes
                    if (ApplyChanges(newProfile))
                    {

                        //Save profile
                        if (Honeywell.WirelessTool.PreCommView.Managers.ProfileManager.Instance.AddProfile(newProfile) == true)
                        {

                            // The copy becomes current without a reload, because the controls
                            // already show the values just written into it.
                            m_objCurrentProfile = newProfile;
                            if (txtNetworkID.Text != string.Empty)
                            {
                                if (UpdateNetworkID != null)
                                    UpdateNetworkID(this, new NetworkIDEventArgs(txtNetworkID.Text));
                            }
                            // View mode is restored only when both the write and AddProfile
                            // succeed. Otherwise the panel stays in edit mode.
                            SetEnabledStates(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for save/apply button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Save writes the validated controls into the current profile, tells listeners the ID
            // and returns the panel to view mode.
            if (ValidateControls())
            {
                ApplyChanges();
                if (txtNetworkID.Text != string.Empty)
                {
                    if (UpdateNetworkID != null)
                        UpdateNetworkID(this, new NetworkIDEventArgs(txtNetworkID.Text));
                }
                SetEnabledStates(false);
                MessageBox.Show(PopupMessages.S_CHANGESAPPLIEDTOPROFILE, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Validates certain controls, when mandatory
        /// </summary>
        bool ValidateControls()
        {
            // Rules are checked in a fixed order and only the first failure is reported. For
            // example, an empty network ID shows only that message even if power is also missing.
            if (txtNetworkID.Text == string.Empty)
            {
                MessageBox.Show(PopupMessages.S_ENTERNETWORKID, ToolGlobals.ToolName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                //Tx Power - display in profile grid
                
                if (cbxTxPower.Text == string.Empty)
                {
                    MessageBox.Show(PopupMessages.S_TX_Power, ToolGlobals.ToolName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // MaskCompleted is true only when all 16 required positions of the AA-AA-...
                    // mask are filled. The dashes are literals.
                    if (txtSecurityKey.MaskCompleted == false)
                    {
                        MessageBox.Show(PopupMessages.S_ENTERSECURITYKEY, ToolGlobals.ToolName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        if (comboBoxMeshNetworkType.SelectedIndex < 0)
                        {
                            ToolGlobals.DisplayMessageToUser(PopupMessages.SELECT_MESH_NETWORK_TYPE, ToolGlobals.DisplayMessageType.ERROR);
                        }
                        else
                            if ((radioButtonDLDisable.Checked == false) && (radioButtonDLEnable.Checked == false))
                            {
                                // Possible when no load has checked either radio yet, for example
                                // when the first profile shown has a stored ID but no
                                // DayLightSavingsEnable value.
                                ToolGlobals.DisplayMessageToUser("Check Day Light Savings settings.", ToolGlobals.DisplayMessageType.ERROR);
                            }
                            else
                                if (radioButtonDLEnable.Checked &&
                                    (textBoxStartWeek.Text.Equals(string.Empty) ||
                                    textBoxStartMonth.Text.Equals(string.Empty) ||
                                    textBoxEndWeek.Text.Equals(string.Empty) ||
                                    textBoxEndMonth.Text.Equals(string.Empty)))
                                {
                                    // With daylight saving enabled, all four week and month
                                    // choices are required. With it disabled, they are not
                                    // checked.
                                    ToolGlobals.DisplayMessageToUser(PopupMessages.DAY_LIGHT_SAVINGS_TEXTBOXES_EMPTY, ToolGlobals.DisplayMessageType.ERROR);
                                }
                                else
                                {
                                    DateTime strDateTimeSetting = dateTimePickerDateTimeSettings.Value;
                                    if (dateTimePickerDateTimeSettings.Value.ToString().Equals(string.Empty))
                                    {
                                        ToolGlobals.DisplayMessageToUser(PopupMessages.DATETIME_INCORRECT, ToolGlobals.DisplayMessageType.ERROR);
                                    }
                                    else
                                    {
                                        // Reaching here means every rule above passed.
                                        return true;
                                    }
                                }

                }
            }
            // Each failure branch falls through to false after showing its message.
            return false;
        }

        /// <summary>
        /// Event handler for discard button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDiscard_Click(object sender, EventArgs e)
        {
            // Discard reloads the stored values over the edits, which clears isDataModified and
            // disables Save.
            LoadProfileData();
            SetEnabledStates(false);
        }

        /// <summary>
        /// Event handler for Autogenerate button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGenerate_Click(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged, so a generated key marks the profile dirty just as
            // a typed one does.
            txtSecurityKey.Text = GenerateHex();
        }

        /// <summary>
        /// Generates HEX No.
        /// </summary>
        /// <returns>HEX No.</returns>
        private string GenerateHex()
        {
            string strHex = string.Empty;
            string strByteHex;
            // Eight bytes give sixteen hex digits, one for each required position in the key box's
            // mask.
            byte[] randomBytes = new byte[8];
            // Bytes come from the cryptographic random number generator of
            // System.Security.Cryptography.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(randomBytes);
            int nByte;
            int i = 0;
            for (i = 0; i < 8; i++)
            {
                nByte = randomBytes[i];
                // X formats uppercase hex without padding, so one-digit values are padded on the
                // next line. For example, 10 becomes A and then 0A, while 255 gives FF.
                strByteHex = nByte.ToString("X");
                strHex += (strByteHex.Length < 2) ? "0" + strByteHex : strByteHex;
            }
            return strHex;
        }

        /// <summary>
        /// Event handler for key press event on the security key textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSecurityKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A key rejected in KeyDown is also marked handled here, so the text box ignores it.
            if (m_isNonHexNumberEntered)
            {
                e.Handled = true;
            }

            // Converts the Alphabet to Upper case

            e.KeyChar = Char.ToUpper(e.KeyChar);
        }

        /// <summary>
        /// Event handler for key down event on the security key textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSecurityKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Cleared on each KeyDown, so a rejection applies only to the keystroke that caused
            // it.
            m_isNonHexNumberEntered = false;

            // Allows all keys from 0-9 and a-F 
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
                    (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
                    (e.KeyCode < Keys.A || e.KeyCode > Keys.F) &&
                    e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete &&
                    e.KeyCode != Keys.Right && e.KeyCode != Keys.Left)
            {
                m_isNonHexNumberEntered = true;
                // SuppressKeyPress keeps the character from reaching the box. The flag gives
                // KeyPress the same answer.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Auto generates a Network ID Value
        /// </summary>
        private void GenerateAutoNetworkID()
        {
        }

        /// <summary>
        /// Builds the text the key would produce by inserting it at the caret, then rejects
        /// non-digits and results above 65535. Backspace always passes. For example, "6553" plus
        /// '6' gives 65536 and is rejected, while "6553" plus '5' gives 65535 and is accepted.
        /// Selected text is not removed before the check, so typing over a selection is judged as
        /// an insertion.
        /// </summary>
        private void txtNetworkID_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strKeyPressOfNetwork = "txtNetworkID_KeyPress";
            try
            {
                // Tests the single typed character, so only 0 to 9 count as digits here.
                bool result = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long value;
                bool isNumberInRange = true;
                // Works on a copy of the text. The box itself changes only when the key is not
                // handled, or in the replacement case below.
                string str = txtNetworkID.Text;
                str = str.Insert(txtNetworkID.SelectionStart, e.KeyChar.ToString());
                // Text containing a non-digit fails TryParse and leaves the range flag true. The
                // digit test alone then rejects the key.
                if (Int64.TryParse(str, out value))
                {
                    if (value > 65535)
                    {
                        isNumberInRange = false;
                    }
                }
                if ((!result || !isNumberInRange) && (e.KeyChar.ToString() != "\b"))
                {
                    e.Handled = true;
                    // Handles a key typed over a fully selected five-digit value. With 12345
                    // selected and the caret at 0, pressing 9 builds 912345, whose tail equals the
                    // selection, so the box is cleared and set to 9.
                    if (str != null && str.Length > 5)
                    {
                        if (txtNetworkID.SelectedText == str.Substring(1))
                        {
                            txtNetworkID.Clear();
                            txtNetworkID.AppendText(str.Substring(0, 1));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors are logged as information only and not shown to the user.
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strKeyPressOfNetwork, ex.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
            }

        }

        /// <summary>
        /// Updated the Profile Name if customer name was changed and 
        /// send to devices is clicked
        /// </summary>
        /// <param name="profilename"></param>
        public void UpdatedProfileName(string profilename)
        {
            // Same two-line label as LoadProfileData. The prefix ends up as the literal assigned
            // on the next line.
            strFirePanelBrandInstalled = regiondetails.lstFirePanelBrandConfig[0].kdvdvFirePanelBrand.strDisplayValue;
            strFirePanelBrandInstalled = "HFS";
            lblProfileName.Text = strFirePanelBrandInstalled + "\nProfile: " + profilename;
        }

        private void ProfileProperty_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised on both checking and unchecking. It passes a fixed true rather than the radio's
        /// Checked value.
        /// </summary>
        private void radioButtonDLEnable_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDayLightSavingTextboxes(true);
        }

        /// <summary>
        /// Same as the Enable handler, but with a fixed false.
        /// </summary>
        private void radioButtonDLDisable_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDayLightSavingTextboxes(false);
        }

        /// <summary>
        /// Changes only the enabled state. The selected weeks and months are kept.
        /// </summary>
        private void EnableDisableDayLightSavingTextboxes(bool bEnable)
        {
            textBoxStartWeek.Enabled = bEnable;
            textBoxStartMonth.Enabled = bEnable;
            textBoxEndWeek.Enabled = bEnable;
            textBoxEndMonth.Enabled = bEnable;
        }

        /// <summary>
        /// Same digit and 65535 filter as the network ID box, without the selection replacement. It
        /// tests the combo's text as if the key were inserted at the caret.
        /// </summary>
        private void textBoxStartWeek_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTextBoxDayLightSavingsStartWeekKeyPress = "textBoxStartWeek_KeyPress";
            try
            {
                bool result = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long value;
                bool isNumberInRange = true;
                string str = textBoxStartWeek.Text;
                str = str.Insert(textBoxStartWeek.SelectionStart, e.KeyChar.ToString());
                if (Int64.TryParse(str, out value))
                {
                    if (value > 65535)
                    {
                        isNumberInRange = false;
                    }
                }
                if ((!result || !isNumberInRange) && (e.KeyChar.ToString() != "\b"))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strTextBoxDayLightSavingsStartWeekKeyPress, ex.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
            }
        }

        /// <summary>
        /// Same filter as textBoxStartWeek_KeyPress, applied to the end week combo.
        /// </summary>
        private void textBoxEndWeek_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTextBoxDayLightSavingsEndWeekKeyPress = "textBoxEndWeek_KeyPress";
            try
            {
                bool result = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long value;
                bool isNumberInRange = true;
                string str = textBoxEndWeek.Text;
                str = str.Insert(textBoxEndWeek.SelectionStart, e.KeyChar.ToString());
                if (Int64.TryParse(str, out value))
                {
                    if (value > 65535)
                    {
                        isNumberInRange = false;
                    }
                }
                if ((!result || !isNumberInRange) && (e.KeyChar.ToString() != "\b"))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strTextBoxDayLightSavingsEndWeekKeyPress, ex.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
            }
        }

        /// <summary>
        /// Same filter as textBoxStartWeek_KeyPress, applied to the start month combo.
        /// </summary>
        private void textBoxStartMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTextBoxDayLightSavingsStartMonthKeyPress = "textBoxStartMonth_KeyPress";
            try
            {
                bool result = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long value;
                bool isNumberInRange = true;
                string str = textBoxStartMonth.Text;
                str = str.Insert(textBoxStartMonth.SelectionStart, e.KeyChar.ToString());
                if (Int64.TryParse(str, out value))
                {
                    if (value > 65535)
                    {
                        isNumberInRange = false;
                    }
                }
                if ((!result || !isNumberInRange) && (e.KeyChar.ToString() != "\b"))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strTextBoxDayLightSavingsStartMonthKeyPress, ex.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
            }
        }

        /// <summary>
        /// Same filter as textBoxStartWeek_KeyPress, applied to the end month combo.
        /// </summary>
        private void textBoxEndMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTextBoxDayLightSavingsEndMonthKeyPress = "textBoxEndMonth_KeyPress";
            try
            {
                bool result = Regex.IsMatch(e.KeyChar.ToString(), "^[0-9]+$");
                long value;
                bool isNumberInRange = true;
                string str = textBoxEndMonth.Text;
                str = str.Insert(textBoxEndMonth.SelectionStart, e.KeyChar.ToString());
                if (Int64.TryParse(str, out value))
                {
                    if (value > 65535)
                    {
                        isNumberInRange = false;
                    }
                }
                if ((!result || !isNumberInRange) && (e.KeyChar.ToString() != "\b"))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strTextBoxDayLightSavingsEndMonthKeyPress, ex.Message, ToolFramework.enmExceptionType.INFORMATIONMATION, "");
            }
        }
        /// <summary>
        /// Fills the panel types of the brand at the given index. An index of -1 leaves the list
        /// empty. An index outside the configuration throws, and the exception is swallowed with
        /// the list already cleared.
        /// </summary>
        private void ReloadPanelTypes(int nSelectedFirePanelBrandIndex)
        {
            try
            {
                // The list is cleared first, so a failure later in the method leaves it empty.
                cmbPanelType.Items.Clear();
                if (nSelectedFirePanelBrandIndex > -1)
                {
                    List<WirelessInterfaces.KeyDatabaseValueDisplayValue> lstPanelTypes =
                        regiondetails.lstFirePanelBrandConfig[nSelectedFirePanelBrandIndex].lstPanelTypes;
                    foreach (WirelessInterfaces.KeyDatabaseValueDisplayValue kdvdvItem in lstPanelTypes)
                    {
                        cmbPanelType.Items.Add(kdvdvItem.strDisplayValue);
                    }
                }
                cmbPanelType.SelectedIndex = -1;
            }
            catch
            {
            }
        }

        private void comboBoxFirePanelBrand_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.txtNetworkID = new System.Windows.Forms.TextBox();
            this.lblSecurityKey = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblNetworkID = new System.Windows.Forms.Label();
            this.lblRegion = new System.Windows.Forms.Label();
            this.txtRegion = new System.Windows.Forms.TextBox();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDiscard = new System.Windows.Forms.Button();
            this.txtSecurityKey = new System.Windows.Forms.MaskedTextBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAutoGenerate = new System.Windows.Forms.Button();
            this.toolTipProfile = new System.Windows.Forms.ToolTip(this.components);
            this.btnSendToDevices = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.dateTimePickerDateTimeSettings = new System.Windows.Forms.DateTimePicker();
            this.lblDateTimeSettings = new System.Windows.Forms.Label();
            this.lblMeshNetworkType = new System.Windows.Forms.Label();
            this.comboBoxMeshNetworkType = new System.Windows.Forms.ComboBox();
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
            this.comboBoxFirePanelBrand = new System.Windows.Forms.ComboBox();
            this.labelFirePanelBrand = new System.Windows.Forms.Label();
            this.dateTimePickerOnlyTime = new System.Windows.Forms.DateTimePicker();
            this.lblPanelType = new System.Windows.Forms.Label();
            this.cmbPanelType = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbxTxPower = new System.Windows.Forms.ComboBox();
            this.lblTxPower = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBoxDayLightSavingsEnableDisable.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProfileName
            // 
            this.lblProfileName.BackColor = System.Drawing.SystemColors.Highlight;
            this.lblProfileName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProfileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProfileName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblProfileName.Location = new System.Drawing.Point(0, 0);
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.Size = new System.Drawing.Size(578, 42);
            this.lblProfileName.TabIndex = 2;
            this.lblProfileName.Text = "Profile Name - ";
            this.lblProfileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtNetworkID
            // 
            this.txtNetworkID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNetworkID.Location = new System.Drawing.Point(158, 48);
            this.txtNetworkID.MaximumSize = new System.Drawing.Size(350, 40);
            this.txtNetworkID.Name = "txtNetworkID";
            this.txtNetworkID.ShortcutsEnabled = false;
            this.txtNetworkID.Size = new System.Drawing.Size(97, 20);
            this.txtNetworkID.TabIndex = 3;
            this.toolTipProfile.SetToolTip(this.txtNetworkID, "Please enter the valid NetworkID (Range : 0 - 65535)");
            this.txtNetworkID.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            this.txtNetworkID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNetworkID_KeyPress);
            // 
            // lblSecurityKey
            // 
            this.lblSecurityKey.AutoSize = true;
            this.lblSecurityKey.Location = new System.Drawing.Point(11, 87);
            this.lblSecurityKey.Name = "lblSecurityKey";
            this.lblSecurityKey.Size = new System.Drawing.Size(66, 13);
            this.lblSecurityKey.TabIndex = 8;
            this.lblSecurityKey.Text = "Security Key";
            this.lblSecurityKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Enabled = false;
            this.lblCountry.Location = new System.Drawing.Point(26, 513);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(43, 13);
            this.lblCountry.TabIndex = 4;
            this.lblCountry.Text = "Country";
            this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCountry.Visible = false;
            // 
            // lblNetworkID
            // 
            this.lblNetworkID.AutoSize = true;
            this.lblNetworkID.Location = new System.Drawing.Point(11, 52);
            this.lblNetworkID.Name = "lblNetworkID";
            this.lblNetworkID.Size = new System.Drawing.Size(61, 13);
            this.lblNetworkID.TabIndex = 2;
            this.lblNetworkID.Text = "Network ID";
            this.lblNetworkID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Location = new System.Drawing.Point(11, 19);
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
            this.txtRegion.Location = new System.Drawing.Point(158, 19);
            this.txtRegion.Name = "txtRegion";
            this.txtRegion.ReadOnly = true;
            this.txtRegion.Size = new System.Drawing.Size(193, 13);
            this.txtRegion.TabIndex = 1;
            this.txtRegion.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // cmbCountry
            // 
            this.cmbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCountry.Enabled = false;
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Location = new System.Drawing.Point(175, 510);
            this.cmbCountry.MaximumSize = new System.Drawing.Size(350, 0);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(350, 21);
            this.cmbCountry.TabIndex = 4;
            this.cmbCountry.Visible = false;
            this.cmbCountry.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnConfigure);
            this.groupBox1.Location = new System.Drawing.Point(12, 267);
            this.groupBox1.MaximumSize = new System.Drawing.Size(500, 150);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 60);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Advanced Settings";
            // 
            // btnConfigure
            // 
            this.btnConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigure.Location = new System.Drawing.Point(21, 31);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(108, 23);
            this.btnConfigure.TabIndex = 17;
            this.btnConfigure.Text = "Configure...";
            this.toolTipProfile.SetToolTip(this.btnConfigure, "Configure the Advance Settings");
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(93, 348);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "&Save";
            this.toolTipProfile.SetToolTip(this.btnSave, "Save the changes for the current profile.");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDiscard
            // 
            this.btnDiscard.Location = new System.Drawing.Point(255, 348);
            this.btnDiscard.Name = "btnDiscard";
            this.btnDiscard.Size = new System.Drawing.Size(75, 23);
            this.btnDiscard.TabIndex = 21;
            this.btnDiscard.Text = "&Discard";
            this.toolTipProfile.SetToolTip(this.btnDiscard, "Discard the changes for the current profile.");
            this.btnDiscard.UseVisualStyleBackColor = true;
            this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
            // 
            // txtSecurityKey
            // 
            this.txtSecurityKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSecurityKey.Location = new System.Drawing.Point(158, 84);
            this.txtSecurityKey.Mask = "AA-AA-AA-AA-AA-AA-AA-AA";
            this.txtSecurityKey.MaximumSize = new System.Drawing.Size(350, 25);
            this.txtSecurityKey.Name = "txtSecurityKey";
            this.txtSecurityKey.ShortcutsEnabled = false;
            this.txtSecurityKey.Size = new System.Drawing.Size(346, 20);
            this.txtSecurityKey.TabIndex = 5;
            this.toolTipProfile.SetToolTip(this.txtSecurityKey, "Please enter the valid Security Key (Range : 0-9,A-F).");
            this.txtSecurityKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecurityKey_KeyDown);
            this.txtSecurityKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecurityKey_KeyPress);
            this.txtSecurityKey.TextChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(12, 348);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 18;
            this.btnEdit.Text = "&Edit";
            this.toolTipProfile.SetToolTip(this.btnEdit, "Edit the current profile to make the changes.");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAutoGenerate
            // 
            this.btnAutoGenerate.Location = new System.Drawing.Point(437, 20);
            this.btnAutoGenerate.Name = "btnAutoGenerate";
            this.btnAutoGenerate.Size = new System.Drawing.Size(75, 23);
            this.btnAutoGenerate.TabIndex = 2;
            this.btnAutoGenerate.Text = "Generate";
            this.toolTipProfile.SetToolTip(this.btnAutoGenerate, "Generates a random security key");
            this.btnAutoGenerate.UseVisualStyleBackColor = true;
            this.btnAutoGenerate.Click += new System.EventHandler(this.btnAutoGenerate_Click);
            // 
            // toolTipProfile
            // 
            this.toolTipProfile.IsBalloon = true;
            // 
            // btnSendToDevices
            // 
            this.btnSendToDevices.Location = new System.Drawing.Point(398, 348);
            this.btnSendToDevices.Name = "btnSendToDevices";
            this.btnSendToDevices.Size = new System.Drawing.Size(114, 23);
            this.btnSendToDevices.TabIndex = 22;
            this.btnSendToDevices.Text = "Send &To Device(s)";
            this.toolTipProfile.SetToolTip(this.btnSendToDevices, "Send the current profile data to the scanned factory default devices.");
            this.btnSendToDevices.UseVisualStyleBackColor = true;
            this.btnSendToDevices.Click += new System.EventHandler(this.btnSendToDevices_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(174, 348);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAs.TabIndex = 20;
            this.btnSaveAs.Text = "Save &As";
            this.toolTipProfile.SetToolTip(this.btnSaveAs, "Save the changes as a new profile.");
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // dateTimePickerDateTimeSettings
            // 
            this.dateTimePickerDateTimeSettings.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerDateTimeSettings.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dateTimePickerDateTimeSettings.Location = new System.Drawing.Point(158, 120);
            this.dateTimePickerDateTimeSettings.Name = "dateTimePickerDateTimeSettings";
            this.dateTimePickerDateTimeSettings.Size = new System.Drawing.Size(193, 20);
            this.dateTimePickerDateTimeSettings.TabIndex = 6;
            this.toolTipProfile.SetToolTip(this.dateTimePickerDateTimeSettings, "If you would like to use different date and time settings for the devices then change it here.");
            this.dateTimePickerDateTimeSettings.ValueChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // lblDateTimeSettings
            // 
            this.lblDateTimeSettings.AutoSize = true;
            this.lblDateTimeSettings.Location = new System.Drawing.Point(11, 127);
            this.lblDateTimeSettings.Name = "lblDateTimeSettings";
            this.lblDateTimeSettings.Size = new System.Drawing.Size(77, 13);
            this.lblDateTimeSettings.TabIndex = 19;
            this.lblDateTimeSettings.Text = "Date and Time";
            // 
            // lblMeshNetworkType
            // 
            this.lblMeshNetworkType.AutoSize = true;
            this.lblMeshNetworkType.Location = new System.Drawing.Point(28, 458);
            this.lblMeshNetworkType.Name = "lblMeshNetworkType";
            this.lblMeshNetworkType.Size = new System.Drawing.Size(103, 13);
            this.lblMeshNetworkType.TabIndex = 21;
            this.lblMeshNetworkType.Text = "Mesh Network Type";
            this.lblMeshNetworkType.Visible = false;
            // 
            // comboBoxMeshNetworkType
            // 
            this.comboBoxMeshNetworkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeshNetworkType.FormattingEnabled = true;
            this.comboBoxMeshNetworkType.Location = new System.Drawing.Point(175, 458);
            this.comboBoxMeshNetworkType.Name = "comboBoxMeshNetworkType";
            this.comboBoxMeshNetworkType.Size = new System.Drawing.Size(350, 21);
            this.comboBoxMeshNetworkType.TabIndex = 8;
            this.comboBoxMeshNetworkType.Visible = false;
            this.comboBoxMeshNetworkType.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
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
            this.groupBoxDayLightSavingsEnableDisable.Location = new System.Drawing.Point(158, 153);
            this.groupBoxDayLightSavingsEnableDisable.Name = "groupBoxDayLightSavingsEnableDisable";
            this.groupBoxDayLightSavingsEnableDisable.Size = new System.Drawing.Size(346, 105);
            this.groupBoxDayLightSavingsEnableDisable.TabIndex = 11;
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
            this.textBoxEndMonth.Location = new System.Drawing.Point(240, 77);
            this.textBoxEndMonth.Name = "textBoxEndMonth";
            this.textBoxEndMonth.Size = new System.Drawing.Size(101, 21);
            this.textBoxEndMonth.TabIndex = 16;
            this.textBoxEndMonth.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // textBoxStartMonth
            // 
            this.textBoxStartMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxStartMonth.FormattingEnabled = true;
            this.textBoxStartMonth.Items.AddRange(new object[] {
            "March",
            "April",
            "May"});
            this.textBoxStartMonth.Location = new System.Drawing.Point(241, 38);
            this.textBoxStartMonth.Name = "textBoxStartMonth";
            this.textBoxStartMonth.Size = new System.Drawing.Size(101, 21);
            this.textBoxStartMonth.TabIndex = 14;
            this.textBoxStartMonth.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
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
            this.textBoxEndWeek.Location = new System.Drawing.Point(66, 75);
            this.textBoxEndWeek.Name = "textBoxEndWeek";
            this.textBoxEndWeek.Size = new System.Drawing.Size(99, 21);
            this.textBoxEndWeek.TabIndex = 15;
            this.textBoxEndWeek.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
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
            this.textBoxStartWeek.Location = new System.Drawing.Point(66, 41);
            this.textBoxStartWeek.Name = "textBoxStartWeek";
            this.textBoxStartWeek.Size = new System.Drawing.Size(100, 21);
            this.textBoxStartWeek.TabIndex = 13;
            this.textBoxStartWeek.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // labelEndMonth
            // 
            this.labelEndMonth.AutoSize = true;
            this.labelEndMonth.Location = new System.Drawing.Point(176, 79);
            this.labelEndMonth.Name = "labelEndMonth";
            this.labelEndMonth.Size = new System.Drawing.Size(59, 13);
            this.labelEndMonth.TabIndex = 48;
            this.labelEndMonth.Text = "End Month";
            // 
            // labelStartMonth
            // 
            this.labelStartMonth.AutoSize = true;
            this.labelStartMonth.Location = new System.Drawing.Point(173, 45);
            this.labelStartMonth.Name = "labelStartMonth";
            this.labelStartMonth.Size = new System.Drawing.Size(62, 13);
            this.labelStartMonth.TabIndex = 47;
            this.labelStartMonth.Text = "Start Month";
            // 
            // labelEndWeek
            // 
            this.labelEndWeek.AutoSize = true;
            this.labelEndWeek.Location = new System.Drawing.Point(2, 76);
            this.labelEndWeek.Name = "labelEndWeek";
            this.labelEndWeek.Size = new System.Drawing.Size(58, 13);
            this.labelEndWeek.TabIndex = 46;
            this.labelEndWeek.Text = "End Week";
            // 
            // labelStartWeek
            // 
            this.labelStartWeek.AutoSize = true;
            this.labelStartWeek.Location = new System.Drawing.Point(3, 44);
            this.labelStartWeek.Name = "labelStartWeek";
            this.labelStartWeek.Size = new System.Drawing.Size(61, 13);
            this.labelStartWeek.TabIndex = 45;
            this.labelStartWeek.Text = "Start Week";
            // 
            // radioButtonDLDisable
            // 
            this.radioButtonDLDisable.AutoSize = true;
            this.radioButtonDLDisable.Location = new System.Drawing.Point(126, 16);
            this.radioButtonDLDisable.Name = "radioButtonDLDisable";
            this.radioButtonDLDisable.Size = new System.Drawing.Size(60, 17);
            this.radioButtonDLDisable.TabIndex = 12;
            this.radioButtonDLDisable.TabStop = true;
            this.radioButtonDLDisable.Text = "Disable";
            this.radioButtonDLDisable.UseVisualStyleBackColor = true;
            this.radioButtonDLDisable.Click += new System.EventHandler(this.DataModeifed_TextChanged);
            this.radioButtonDLDisable.CheckedChanged += new System.EventHandler(this.radioButtonDLDisable_CheckedChanged);
            // 
            // radioButtonDLEnable
            // 
            this.radioButtonDLEnable.AutoSize = true;
            this.radioButtonDLEnable.Location = new System.Drawing.Point(12, 13);
            this.radioButtonDLEnable.Name = "radioButtonDLEnable";
            this.radioButtonDLEnable.Size = new System.Drawing.Size(58, 17);
            this.radioButtonDLEnable.TabIndex = 11;
            this.radioButtonDLEnable.TabStop = true;
            this.radioButtonDLEnable.Text = "Enable";
            this.radioButtonDLEnable.UseVisualStyleBackColor = true;
            this.radioButtonDLEnable.Click += new System.EventHandler(this.DataModeifed_TextChanged);
            this.radioButtonDLEnable.CheckedChanged += new System.EventHandler(this.radioButtonDLEnable_CheckedChanged);
            // 
            // labelDayLightSavings
            // 
            this.labelDayLightSavings.AutoSize = true;
            this.labelDayLightSavings.Location = new System.Drawing.Point(11, 169);
            this.labelDayLightSavings.Name = "labelDayLightSavings";
            this.labelDayLightSavings.Size = new System.Drawing.Size(93, 13);
            this.labelDayLightSavings.TabIndex = 35;
            this.labelDayLightSavings.Text = "Day Light Savings";
            // 
            // comboBoxFirePanelBrand
            // 
            this.comboBoxFirePanelBrand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFirePanelBrand.Enabled = false;
            this.comboBoxFirePanelBrand.FormattingEnabled = true;
            this.comboBoxFirePanelBrand.Location = new System.Drawing.Point(173, 489);
            this.comboBoxFirePanelBrand.Name = "comboBoxFirePanelBrand";
            this.comboBoxFirePanelBrand.Size = new System.Drawing.Size(350, 21);
            this.comboBoxFirePanelBrand.TabIndex = 9;
            this.comboBoxFirePanelBrand.Visible = false;
            this.comboBoxFirePanelBrand.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirePanelBrand_SelectedIndexChanged);
            // 
            // labelFirePanelBrand
            // 
            this.labelFirePanelBrand.AutoSize = true;
            this.labelFirePanelBrand.Enabled = false;
            this.labelFirePanelBrand.Location = new System.Drawing.Point(26, 489);
            this.labelFirePanelBrand.Name = "labelFirePanelBrand";
            this.labelFirePanelBrand.Size = new System.Drawing.Size(85, 13);
            this.labelFirePanelBrand.TabIndex = 46;
            this.labelFirePanelBrand.Text = "Fire Panel Brand";
            this.labelFirePanelBrand.Visible = false;
            // 
            // dateTimePickerOnlyTime
            // 
            this.dateTimePickerOnlyTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerOnlyTime.Location = new System.Drawing.Point(357, 120);
            this.dateTimePickerOnlyTime.Name = "dateTimePickerOnlyTime";
            this.dateTimePickerOnlyTime.ShowUpDown = true;
            this.dateTimePickerOnlyTime.Size = new System.Drawing.Size(152, 20);
            this.dateTimePickerOnlyTime.TabIndex = 7;
            this.dateTimePickerOnlyTime.ValueChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // lblPanelType
            // 
            this.lblPanelType.AutoSize = true;
            this.lblPanelType.Enabled = false;
            this.lblPanelType.Location = new System.Drawing.Point(28, 536);
            this.lblPanelType.Name = "lblPanelType";
            this.lblPanelType.Size = new System.Drawing.Size(61, 13);
            this.lblPanelType.TabIndex = 48;
            this.lblPanelType.Text = "Panel Type";
            this.lblPanelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPanelType.Visible = false;
            // 
            // cmbPanelType
            // 
            this.cmbPanelType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPanelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPanelType.Enabled = false;
            this.cmbPanelType.FormattingEnabled = true;
            this.cmbPanelType.Location = new System.Drawing.Point(175, 533);
            this.cmbPanelType.MaximumSize = new System.Drawing.Size(350, 0);
            this.cmbPanelType.Name = "cmbPanelType";
            this.cmbPanelType.Size = new System.Drawing.Size(350, 21);
            this.cmbPanelType.TabIndex = 10;
            this.cmbPanelType.Visible = false;
            this.cmbPanelType.SelectedIndexChanged += new System.EventHandler(this.DataModeifed_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbxTxPower);
            this.groupBox2.Controls.Add(this.lblTxPower);
            this.groupBox2.Controls.Add(this.dateTimePickerOnlyTime);
            this.groupBox2.Controls.Add(this.groupBoxDayLightSavingsEnableDisable);
            this.groupBox2.Controls.Add(this.labelDayLightSavings);
            this.groupBox2.Controls.Add(this.dateTimePickerDateTimeSettings);
            this.groupBox2.Controls.Add(this.lblDateTimeSettings);
            this.groupBox2.Controls.Add(this.btnSaveAs);
            this.groupBox2.Controls.Add(this.btnSendToDevices);
            this.groupBox2.Controls.Add(this.btnAutoGenerate);
            this.groupBox2.Controls.Add(this.btnEdit);
            this.groupBox2.Controls.Add(this.txtSecurityKey);
            this.groupBox2.Controls.Add(this.btnDiscard);
            this.groupBox2.Controls.Add(this.btnSave);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.txtNetworkID);
            this.groupBox2.Controls.Add(this.lblSecurityKey);
            this.groupBox2.Controls.Add(this.lblNetworkID);
            this.groupBox2.Controls.Add(this.lblRegion);
            this.groupBox2.Controls.Add(this.txtRegion);
            this.groupBox2.Location = new System.Drawing.Point(12, 47);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(530, 394);
            this.groupBox2.TabIndex = 49;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Profile Properties";
            // 
            // cbxTxPower
            // 
            this.cbxTxPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTxPower.FormattingEnabled = true;
            this.cbxTxPower.Items.AddRange(new object[] {
            "20",
            "17"});
            this.cbxTxPower.Location = new System.Drawing.Point(407, 49);
            this.cbxTxPower.Name = "cbxTxPower";
            this.cbxTxPower.Size = new System.Drawing.Size(101, 21);
            this.cbxTxPower.TabIndex = 37;
            // 
            // lblTxPower
            // 
            this.lblTxPower.AutoSize = true;
            this.lblTxPower.Location = new System.Drawing.Point(270, 52);
            this.lblTxPower.Name = "lblTxPower";
            this.lblTxPower.Size = new System.Drawing.Size(131, 13);
            this.lblTxPower.TabIndex = 36;
            this.lblTxPower.Text = "Transmission Power (dBm)";
            this.lblTxPower.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProfileProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.lblPanelType);
            this.Controls.Add(this.cmbPanelType);
            this.Controls.Add(this.labelFirePanelBrand);
            this.Controls.Add(this.comboBoxFirePanelBrand);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.comboBoxMeshNetworkType);
            this.Controls.Add(this.lblMeshNetworkType);
            this.Controls.Add(this.cmbCountry);
            this.Controls.Add(this.lblProfileName);
            this.Controls.Add(this.groupBox2);
            this.Name = "ProfileProperty";
            this.Size = new System.Drawing.Size(578, 555);
            this.Load += new System.EventHandler(this.ProfileProperty_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxDayLightSavingsEnableDisable.ResumeLayout(false);
            this.groupBoxDayLightSavingsEnableDisable.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
