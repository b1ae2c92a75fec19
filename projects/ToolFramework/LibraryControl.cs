/*
 * Hosts an OutlookControl of expandable panels and a search box that finds panel captions or list
 * items by text, then highlights and scrolls to each match. The host calls Connect, then Localize,
 * then Initialize: Initialize needs the infrastructure, library path and resource manager stored
 * by the first two. Pressing Enter in the combo box runs Search, which fills two parallel index
 * lists. ShowSearchResults shows the first match, and the Next and Previous links step through the
 * rest using two counters. Menu items in the combo box's context menu set the match-case and
 * whole-word flags that Search and Compare read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace ToolFramework
{
    /// <summary>
    /// After Initialize, this control's children are fixed by position: Controls[0] is the
    /// OutlookControl and Controls[1] is the search GroupBox. The GroupBox holds, in order, the
    /// combo box [0], the Next link [1], the separator label [2] and the Previous link [3]. Several
    /// handlers reach controls by these indices, so adding, removing or reordering controls breaks
    /// them.
    /// </summary>
    public class LibraryControl : UserControl, ILibraryControl
    {
        #region Member Variables

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The hosted panel container, added first so it becomes Controls[0]; it is created in
        /// Initialize and returned by GetOutlookControl (null before Initialize).
        /// </summary>
        private OutlookControl m_objLC;
        /// <summary>
        /// Receives the info and warning reports from Search, ShowSearchResults and SearchResults;
        /// it is obtained in Connect, so those reports need Connect to have run.
        /// </summary>
        private IExceptionMgr m_objIExceptionMgr;
        private IToolInfrastructure m_objIToolInfrastructure;
        private IEntityMgr m_objIEntityMgr;

        /// <summary>
        /// Parallel lists of search hits: entry i in m_arrPanelIndex is a panel index under
        /// Controls[0], and entry i in m_arrItemIndex is the matching ListView item index, or -1
        /// when the panel caption itself matched.
        /// </summary>
        private ArrayList m_arrPanelIndex;
        private ArrayList m_arrItemIndex;

        /// <summary>
        /// Set only through Localize; m_objRM is read for every caption and message, so GetString
        /// fails with a null reference if Localize was skipped or given a null argument before
        /// Initialize.
        /// </summary>
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;

        /// <summary>
        /// Field to hold the value of the Case sensitive search result
        /// </summary>
        private bool m_bCaseSenseSearch = false;

        /// <summary>
        /// Field to hold the value of the Whole word search result
        /// </summary>
        private bool m_bWholeWordSearch = false;

        /// <summary>
        /// Field to hold the value of the String to search
        /// </summary>
        private string m_strSearchValue;

        /// <summary>
        /// Feature string from Connect; the search box is shown only when it contains the substring
        /// "AllowSearch" (ordinal, case-sensitive).
        /// </summary>
        private string m_strFeatures;
        /// <summary>
        /// Passed on to OutlookControl.Connect in Initialize.
        /// </summary>
        private string m_strLibraryPath;

        /// <summary>
        /// Source name passed as the first argument of every HandleInfo report from this control.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// Navigation counters for multi-hit results: Previous equals the index of the hit now
        /// shown, and Next counts the hits after it. The two always add up to Count - 1. For
        /// example, with 4 hits, showing hit 1 gives Previous 1 and Next 2.
        /// </summary>
        private int m_intNextClickCount;
        private int m_intPreviousClickCount;

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Designer setup is deferred to Initialize, so a new instance has no component container
        /// or child controls until Initialize runs.
        /// </summary>
        public LibraryControl()
        {
            m_strFileName = "libraryControl.cs";
        }

        #endregion

        #region ILibraryControl Members

        /// <summary>
        /// Establishes a connection with the ToolInfrastructure
        /// </summary>
        /// <param name="objIToolInfrastructure">IToolInfrastructure object</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure, string strLibraryPath, string strFeatures)
        {
            //Set member variables
            m_objIToolInfrastructure = objIToolInfrastructure;
            // The exception manager and entity manager are fetched once here, so Connect must come
            // before any search or report; the manager chain is dereferenced without null checks.
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
            m_strLibraryPath = strLibraryPath;
            m_strFeatures = strFeatures;
        }

        /// <summary>
        /// Leaves the stored culture and resources unchanged unless both arguments are non-null.
        /// When both are given, it also switches the calling thread's culture and UI culture, which
        /// affects the culture-aware comparisons in Compare.
        /// </summary>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if(objCultureInfo != null && objRM != null)
            {
                //Set member variables
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /// <summary>
        /// Method to Initialize the LibraryControl control and call methods related to loading the available components.
        /// </summary>
        public bool Initialize()
        {
            // Holds the result of the OutlookControl's own Initialize, which is what this method
            // returns; the search box is built whatever that result is.
            bool bRetVal = false;

            InitializeComponent();

            // Resetting the search state here makes a second Initialize start with no query, no
            // hits and both counters at zero.
            m_strSearchValue = Constants.EMPTY_STRING;

            m_arrPanelIndex = new ArrayList();

            m_arrItemIndex = new ArrayList();

            m_intNextClickCount = 0;
            m_intPreviousClickCount = 0;

            // The panel container is connected, localized and initialized in the same order this
            // control expects from its host.
            m_objLC = new OutlookControl();


            //Establish a connection with the toolinfrastructure
            m_objLC.Connect(m_objIToolInfrastructure, m_strLibraryPath);
            m_objLC.Localize(m_objCultureInfo, m_objRM);
            bRetVal = m_objLC.Initialize();


            // Fill docking with AutoScroll lets the panel area take the space the top-docked
            // search GroupBox leaves and scroll when panels overflow.
            m_objLC.Dock = DockStyle.Fill;
            m_objLC.AutoScroll=true;


            // Adding the OutlookControl before LoadDefaultControls is what places it at
            // Controls[0] and the GroupBox at Controls[1]; Search, ExpandPanel and the lost-focus
            // handler rely on these positions.
            this.Controls.Add(m_objLC);

            LoadDefaultControls();

            //Fill the entire control
            this.Dock = DockStyle.Fill;
            // When the whole control loses focus, the combo box text is reset to the localized
            // placeholder.
            this.LostFocus += new System.EventHandler(OutlookControl_LostFocus);
            return bRetVal;
        }

        /// <summary>
        /// Un-Initialize the LibraryControl
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        public bool Uninitialize()
        {
            //boolean variable to hold the return value
            bool bRetVal = false;

            //Un-initialize the processing required for the LibraryControl
            return bRetVal;
        }

        /// <summary>
        /// Null Method - this method is currently not implemented
        /// </summary>
        public void ExecuteTest()
        {
        }


        /// <summary>
        /// Builds the search GroupBox with its fixed child order: the combo box, the Next link, the
        /// '|' label and the Previous link. Each child's resource string comes from m_objRM, so
        /// Localize must have run. Whether the box is shown depends on m_strFeatures.
        /// </summary>
        private void LoadDefaultControls()
        {
            //Create a GroupBox to create search optionby seeting its property
            GroupBox objGroupBox = new GroupBox();
            // Every caption in this method comes from m_objRM, and each lookup throws if m_objRM
            // is still null.
            objGroupBox.Text = m_objRM.GetString("SEARCH");
            objGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            objGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            objGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            objGroupBox.AutoSize = true;
            objGroupBox.Visible = true;
            // Added second, so the GroupBox becomes Controls[1], the index
            // OutlookControl_LostFocus reads.
            this.Controls.Add(objGroupBox);

            //Create a ComboBox to create search option and seeting its property
            ComboBox objComboBoxSearch = new ComboBox();
            objComboBoxSearch.Dock = System.Windows.Forms.DockStyle.Top;
            objComboBoxSearch.AllowDrop = false;
            // Suggestions come from the combo box's own Items list, which the Enter handler fills
            // with each new query, so previously searched strings are offered again.
            objComboBoxSearch.AutoCompleteSource = AutoCompleteSource.ListItems;
            objComboBoxSearch.AutoCompleteMode = AutoCompleteMode.Suggest;

            // DropDown style keeps the text editable, so the localized placeholder set below shows
            // as ordinary text until GotFocus clears it.
            objComboBoxSearch.DropDownStyle = ComboBoxStyle.DropDown;
            string strTextSearch = m_objRM.GetString("TYPE_HERE_TO_SEARCH");
            objComboBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif",
                8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point,
                ((System.Byte)(0)));
            objComboBoxSearch.Text = strTextSearch;
            // Enter runs a search, focus clears the placeholder and disables the links, and
            // LostFocus is wired to an empty handler.
            objComboBoxSearch.KeyDown += new KeyEventHandler(objComboBoxSearch_KeyDown);
            objComboBoxSearch.GotFocus += new EventHandler(objComboBoxSearch_GotFocus);
            objComboBoxSearch.LostFocus += new EventHandler(objComboBoxSearch_LostFocus);
            objComboBoxSearch.FlatStyle = System.Windows.Forms.FlatStyle.Standard;

            //Create a ContextMenu to create Advance search option
            MenuItem[] objRgntMenu = new MenuItem[2];
            // Both menu items share one click handler. The handler tells them apart by text, and
            // SetAdvanceSearchFlags compares that text to the MATCH_CASE resource, so these
            // captions must stay equal to the resource strings.
            objRgntMenu[0] = new MenuItem(m_objRM.GetString("MATCH_CASE"));
            objRgntMenu[1] = new MenuItem(m_objRM.GetString("MATCH_WHOLE_WORD"));
            objRgntMenu[0].Click += new EventHandler(objComboBoxSearch_Click);
            objRgntMenu[1].Click += new EventHandler(objComboBoxSearch_Click);
            objRgntMenu[0].Checked = false;
            // The two-item menu appears on right-click of the combo box and holds the match-case
            // and whole-word toggles.
            objComboBoxSearch.ContextMenu = new ContextMenu(objRgntMenu);

            //Create a Button on the right end of the combobox to invoke search method
            Button objPictureBoxSearch = new Button();

            //Set the Image object to button
            System.Drawing.Image imgSearch = System.Drawing.Image.FromFile("Find.ico");
            // The icon path is relative, so Image.FromFile resolves it against the process's
            // current directory and throws if the file is missing. The combo box height is then
            // set to this button's 20 pixels.
            objPictureBoxSearch.Size = new System.Drawing.Size(20, 20);
            objPictureBoxSearch.BackgroundImage = imgSearch;
            objPictureBoxSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

            //Add Button to ComboBox
            objComboBoxSearch.Controls.Add(objPictureBoxSearch);

            //Set the height of control to the same as the height of the sub
            //control
            objComboBoxSearch.Height = objPictureBoxSearch.Height;

            //Dock the control at the right end
            objPictureBoxSearch.Dock = DockStyle.Right;

            //Add ComboBoxSearch and Button to the GroupBox control
            objGroupBox.Controls.Add(objComboBoxSearch);

            // The Next link starts disabled and is enabled only after a search that leaves hits in
            // the index lists.
            LinkLabel objLinkButtonNext = new LinkLabel();
            objLinkButtonNext.Text = m_objRM.GetString("NEXT");
            objLinkButtonNext.AutoSize = true;
            objLinkButtonNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
            objLinkButtonNext.Enabled = false;
            objLinkButtonNext.Width = 29;
            objLinkButtonNext.Height = 13;
            // Places the links one row below the combo box, inside the GroupBox, which grows to
            // fit them through AutoSize.
            objLinkButtonNext.Top = objComboBoxSearch.Height + 6;
            // The links are laid out right to left: Next is 4 pixels from the GroupBox's right
            // edge, the separator sits 6 pixels to its left, and Previous sits directly left of
            // the separator. All three are anchored right so they follow resizing.
            objLinkButtonNext.Left = objGroupBox.Right - (objLinkButtonNext.Width + 4);
            objLinkButtonNext.Click += new EventHandler(NextLink_Click);
            objLinkButtonNext.DoubleClick += new EventHandler(NextLink_DoubleClick);

            // Added second in the GroupBox, giving the Next link index 1, which the Previous
            // handlers re-enable by that index.
            objGroupBox.Controls.Add(objLinkButtonNext);

            // Create a label for "|"
            Label objLinkSeparator = new Label();
            // Child index 2 of the GroupBox; it only separates the two links visually.
            objLinkSeparator.Text = '|'.ToString();
            objLinkSeparator.AutoSize = true;
            objLinkSeparator.Anchor = System.Windows.Forms.AnchorStyles.Right;
            objLinkSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            objLinkSeparator.Width = 3;
            objLinkSeparator.Height = objLinkButtonNext.Height;
            objLinkSeparator.Top = objLinkButtonNext.Top;
            objLinkSeparator.Left = objLinkButtonNext.Left - (objLinkSeparator.Width + 6);
            objGroupBox.Controls.Add(objLinkSeparator);

            // Added fourth, so the Previous link is child index 3, which the Next handlers
            // re-enable by that index.
            LinkLabel objLinkButtonPrevious = new LinkLabel();
            objLinkButtonPrevious.Text = m_objRM.GetString("PREVIOUS");
            objLinkButtonPrevious.AutoSize = true;
            objLinkButtonPrevious.Anchor = System.Windows.Forms.AnchorStyles.Right;
            objLinkButtonPrevious.Enabled = false;
            objLinkButtonPrevious.Width = 48;
            objLinkButtonPrevious.Height = objLinkButtonNext.Height;
            objLinkButtonPrevious.Top = objLinkSeparator.Top;
            objLinkButtonPrevious.Left = objLinkSeparator.Left - (objLinkButtonPrevious.Width);
            objLinkButtonPrevious.Click += new EventHandler(PreviousLink_Click);
            objLinkButtonPrevious.DoubleClick += new EventHandler(PreviousLink_DoubleClick);

            objGroupBox.Controls.Add(objLinkButtonPrevious);

            // A null or empty feature string, or one without "AllowSearch", hides the whole search
            // box; the controls are still created and wired.
            if (m_strFeatures != null && m_strFeatures != Constants.EMPTY_STRING)
            {
                if (m_strFeatures.Contains("AllowSearch"))
                {
                    objGroupBox.Visible = true;
                }
                else
                {
                    objGroupBox.Visible = false;
                }
            }
            else
            {
                objGroupBox.Visible = false;
            }
        }

        /// <summary>
        /// Reads the combo box through Controls[1].Controls[0], so it depends on the child order
        /// set up in Initialize and LoadDefaultControls.
        /// </summary>
        private void OutlookControl_LostFocus(object sender, EventArgs e)
        {
            ((ComboBox)Controls[1].Controls[0]).Text = m_objRM.GetString("TYPE_HERE_TO_SEARCH");
        }

        /// <summary>
        /// Method to select the item in the LineControl panel based upon the 
        /// indices in the allotedNextLinkClickCount and allotedPreviousLinkClickCount ArrayList 
        /// members for the given string in the SearchString ComboBox.
        /// </summary>
        /// <param name="objLinkLabel">LinkLabel</param>
        private void NextLink_DoubleClick(object sender, EventArgs e)
        {
            // The same step as NextLink_Click: it shows the next hit and updates both counters and
            // both links.
            LinkLabel objLinkLabel = (LinkLabel)sender;

            // A step needs at least two hits and at least one hit after the current one. A
            // single-hit search empties the lists in ShowSearchResults, so this branch never runs
            // for it.
            if(m_arrPanelIndex.Count > 1 &&
                m_arrItemIndex.Count > 1 &&
                m_intNextClickCount > 0 &&
                m_intNextClickCount < m_arrPanelIndex.Count)
            {
                // Count - Next is the hit just after the current one. With 4 hits and Next = 3
                // (hit 0 shown), this selects index 1.
                int intPanelIndex = (int)m_arrPanelIndex[m_arrPanelIndex.Count - m_intNextClickCount];
                int intItemIndex = (int)m_arrItemIndex[m_arrPanelIndex.Count - m_intNextClickCount];

                SearchResults(intPanelIndex,intItemIndex);

                // Moving forward moves one hit from the "after" count to the "before" count,
                // keeping their sum at Count - 1.
                m_intNextClickCount = m_intNextClickCount - 1 ;
                m_intPreviousClickCount = m_intPreviousClickCount + 1;

                //Enable Previous Link control
                if(objLinkLabel.Parent.Controls.Count > 0)
                {
                    // Control index 3 in the GroupBox is the Previous link, which becomes usable
                    // once at least one hit lies behind the current one.
                    if(objLinkLabel.Parent.Controls[3] != null)
                    {
                        if(objLinkLabel.Parent.Controls[3] is LinkLabel)
                        {
                            if(!objLinkLabel.Parent.Controls[3].Enabled)
                            {
                                objLinkLabel.Parent.Controls[3].Enabled = true;
                            }
                        }
                    }
                }

                // At Next = 0 the last hit is shown, so the Next link disables itself.
                if(m_intNextClickCount == 0)
                {
                    if(objLinkLabel.Enabled)
                    {
                        objLinkLabel.Enabled = false;
                    }
                }               
            }
        }

        /// <summary>
        /// Method to select the item in the LineControl panel based upon the 
        /// indices in the allotedNextLinkClickCount and allotedPreviousLinkClickCount ArrayList 
        /// members for the given string in the SearchString ComboBox.
        /// </summary>
        /// <param name="objLinkLabel">LinkLabel</param>
        private void PreviousLink_DoubleClick(object sender, EventArgs e)
        {
            // The same step as PreviousLink_Click: it shows the hit before the current one and
            // updates both counters.
            LinkLabel objLinkLabel = (LinkLabel)sender;

            // Previous > 0 means the current hit is not the first; the second bound keeps Previous
            // - 1 a valid list index.
            if(m_arrPanelIndex.Count > 1 &&
                m_arrItemIndex.Count > 1 &&
                m_intPreviousClickCount > 0 &&
                (m_intPreviousClickCount - 1) < m_arrPanelIndex.Count)
            {
                // Previous is the index of the hit now shown, so Previous - 1 is the one before
                // it. With Previous = 3, this shows index 2.
                int intPanelIndex = (int)m_arrPanelIndex[m_intPreviousClickCount - 1];
                int intItemIndex = (int)m_arrItemIndex[m_intPreviousClickCount - 1];

                SearchResults(intPanelIndex,intItemIndex);

                // The reverse of the Next step: Previous drops by one and Next rises by one, so
                // the counters again name the shown hit.
                m_intPreviousClickCount = m_intPreviousClickCount - 1;
                m_intNextClickCount = m_intNextClickCount + 1;

                //Enable Next Link control
                if(objLinkLabel.Parent.Controls.Count > 0)
                {
                    // Control index 1 in the GroupBox is the Next link, which becomes usable once
                    // a hit lies ahead again.
                    if(objLinkLabel.Parent.Controls[1] != null)
                    {
                        if(objLinkLabel.Parent.Controls[3] is LinkLabel)
                        {
                            if(!objLinkLabel.Parent.Controls[1].Enabled)
                            {
                                objLinkLabel.Parent.Controls[1].Enabled = true;
                            }
                        }
                    }
                }

                // At Previous = 0 the first hit is shown, so the Previous link disables itself.
                if(m_intPreviousClickCount == 0)
                {
                    if(objLinkLabel.Enabled)
                    {
                        objLinkLabel.Enabled = false;
                    }
                }               
            }
        }

        /// <summary>
        /// Method to select the item in the LineControl panel based upon the 
        /// indices in the allotedNextLinkClickCount and allotedPreviousLinkClickCount ArrayList 
        /// members for the given string in the SearchString ComboBox.
        /// </summary>
        /// <param name="objLinkButtonPrevious">LinkLabel</param>
        private void PreviousLink_Click(object sender, EventArgs e)
        {
            // Goes back one hit. For example, with 4 hits and hit 2 shown (Previous 2, Next 1), it
            // shows index 1 and leaves Previous 1 and Next 2.
            LinkLabel objLinkLabel = (LinkLabel)sender;

            if(m_arrPanelIndex.Count > 1 &&
                m_arrItemIndex.Count > 1 &&
                m_intPreviousClickCount > 0 &&
                (m_intPreviousClickCount - 1) < m_arrPanelIndex.Count)
            {
                // Previous is the index of the shown hit, so Previous - 1 is the one before it.
                int intPanelIndex = (int)m_arrPanelIndex[m_intPreviousClickCount - 1];
                int intItemIndex = (int)m_arrItemIndex[m_intPreviousClickCount - 1];

                SearchResults(intPanelIndex,intItemIndex);

                // The counters swap one step from Previous to Next; their sum stays Count - 1.
                m_intPreviousClickCount = m_intPreviousClickCount - 1;
                m_intNextClickCount = m_intNextClickCount + 1;

                //Enable Next Link control
                if(objLinkLabel.Parent.Controls.Count > 0)
                {
                    if(objLinkLabel.Parent.Controls[1] != null)
                    {
                        if(objLinkLabel.Parent.Controls[3] is LinkLabel)
                        {
                            if(!objLinkLabel.Parent.Controls[1].Enabled)
                            {
                                objLinkLabel.Parent.Controls[1].Enabled = true;
                            }
                        }
                    }
                }

                // Disables this link when the first hit is reached.
                if(m_intPreviousClickCount == 0)
                {
                    if(objLinkLabel.Enabled)
                    {
                        objLinkLabel.Enabled = false;
                    }
                }               
            }
        }

        /// <summary>
        /// Method to select the item in the LineControl panel based upon the 
        /// indices in the allotedNextLinkClickCount and allotedPreviousLinkClickCount ArrayList 
        /// members for the given string in the SearchString ComboBox.
        /// </summary>
        /// <param name="objLinkButtonNext">LinkLabel</param>
        private void NextLink_Click(object sender, EventArgs e)
        {
            // Goes forward one hit. For example, with 4 hits and hit 0 shown (Previous 0, Next 3),
            // it shows index 1 and leaves Previous 1 and Next 2.
            LinkLabel objLinkLabel = (LinkLabel)sender;

            // Needs more than one hit and at least one hit after the current one.
            if(m_arrPanelIndex.Count > 1 &&
                m_arrItemIndex.Count > 1 &&
                m_intNextClickCount > 0 &&
                m_intNextClickCount < m_arrPanelIndex.Count)
            {
                // Count - Next is the index just after the shown hit.
                int intPanelIndex = (int)m_arrPanelIndex[m_arrPanelIndex.Count - m_intNextClickCount];
                int intItemIndex = (int)m_arrItemIndex[m_arrPanelIndex.Count - m_intNextClickCount];

                SearchResults(intPanelIndex,intItemIndex);

                // The counters shift one step from Next to Previous; their sum stays Count - 1.
                m_intNextClickCount = m_intNextClickCount - 1 ;
                m_intPreviousClickCount = m_intPreviousClickCount + 1;

                //Enable Previous Link control
                if(objLinkLabel.Parent.Controls.Count > 0)
                {
                    // Index 3 of the GroupBox is the Previous link, enabled once a hit lies
                    // behind.
                    if(objLinkLabel.Parent.Controls[3] != null)
                    {
                        if(objLinkLabel.Parent.Controls[3] is LinkLabel)
                        {
                            if(!objLinkLabel.Parent.Controls[3].Enabled)
                            {
                                objLinkLabel.Parent.Controls[3].Enabled = true;
                            }
                        }
                    }
                }

                // Disables this link when the last hit is reached.
                if(m_intNextClickCount == 0)
                {
                    if(objLinkLabel.Enabled)
                    {
                        objLinkLabel.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Method to set the advance search flag as the 
        /// advance search option is selected/deselected.
        /// </summary>
        /// <param name="objClickedItem">MenuItem</param>
        private void objComboBoxSearch_Click(object sender, EventArgs e)
        {
            // The sender is one of the two context-menu items built in LoadDefaultControls, and
            // its parent is their ContextMenu.
            MenuItem objClickedItem=(MenuItem)sender;
            ContextMenu objContextMenu = (ContextMenu)objClickedItem.Parent;

            // Finds the clicked item by text, flips its check mark and passes the new state to
            // SetAdvanceSearchFlags. If two items had the same text, only the first would be
            // toggled.
            for(int intC = 0;intC < objContextMenu.MenuItems.Count;intC++)
            {                
                if(objContextMenu.MenuItems[intC].Text == objClickedItem.Text)
                {
                    if(!objContextMenu.MenuItems[intC].Checked)
                    {
                        objContextMenu.MenuItems[intC].Checked=true;                        
                        SetAdvanceSearchFlags(objContextMenu.MenuItems[intC].Text,true);
                    }
                    else
                    {
                        objContextMenu.MenuItems[intC].Checked=false;
                        SetAdvanceSearchFlags(objContextMenu.MenuItems[intC].Text,false);
                    }
                    // Only one item is toggled per click, so the loop stops at the first match.
                    break;
                }                
            }
        }

        /// <summary>
        /// Method to enable/disable search options upon Entering text.
        /// </summary>
        /// <param name="objComboBox">ComboBox</param>
        /// <param name="objEvent">KeyEventArgs</param>
        private void objComboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key starts a search; other keys pass through to normal combo box
            // editing.
            ComboBox objComboBox = (ComboBox)sender;
            bool bSearch = false;
            if(e.KeyCode==Keys.Return)
            {
                // Blank text does nothing, so an empty Enter keeps the previous hits and counters.
                if(objComboBox.Text != Constants.NULL_STRING && objComboBox.Text != Constants.EMPTY_STRING)
                {                
                    // The lists are cleared before every new search, so hits never add up across
                    // searches.
                    if(m_arrItemIndex.Count > 0 || m_arrPanelIndex.Count > -1)
                    {
                        m_arrItemIndex.Clear();
                        m_arrPanelIndex.Clear();
                    }

                    // Search reads the query from m_strSearchValue and, in non-whole-word mode,
                    // replaces it with the regex it builds. The raw text has to be stored here
                    // first.
                    m_strSearchValue=objComboBox.Text;

                    // Each new query joins the drop-down history, which also feeds the suggest
                    // autocomplete; repeats are not added twice.
                    if(!(objComboBox.Items.Contains(m_strSearchValue)))
                    {
                        objComboBox.Items.Add(m_strSearchValue);
                    }

                    // Search returns true for any non-empty query, even when nothing matched, so
                    // the hit count is checked separately below.
                    bSearch = Search();

                    // A rejected query sends focus back to the combo box.
                    if(!bSearch)
                    {                       
                        objComboBox.Focus();
                    }
                    else
                    {
                        // The lists are still non-empty here only when there were two or more
                        // hits, because ShowSearchResults clears them after a single hit. So the
                        // links are enabled only when there is somewhere to step.
                        if(m_arrPanelIndex.Count > 0 && m_arrItemIndex.Count > 0)
                        {
                            // Enables every LinkLabel in the GroupBox, that is both Next and
                            // Previous; each link disables itself again when its end of the hit
                            // list is reached.
                            GroupBox objGroupBox = (GroupBox)((ComboBox)sender).Parent;
                            
                            for(int intC=0;intC < objGroupBox.Controls.Count;intC++)
                            {
                                if(objGroupBox.Controls[intC] is LinkLabel)
                                {
                                    if(!((LinkLabel)objGroupBox.Controls[intC]).Enabled)
                                    {
                                        ((LinkLabel)objGroupBox.Controls[intC]).Enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to enable search options.
        /// </summary>
        /// <param name="objComboBox">ComboBox</param>
        /// <param name="objEvent">EventArgs</param>
        private void objComboBoxSearch_LostFocus(object sender, EventArgs e)
        {
            ComboBox objComboBox=(ComboBox)sender;
        }

        /// <summary>
        /// Method to display comments in the comboBox for the search operation and other options.
        /// </summary>
        /// <param name="objComboBox">ComboBox</param>
        /// <param name="objEvent">EventArgs</param>
        private void objComboBoxSearch_GotFocus(object sender, EventArgs e)
        {
            // Entering the combo box starts a fresh query: navigation links are disabled and the
            // text, including the placeholder, is cleared. Focusing the box therefore ends
            // stepping through the previous hits.
            ComboBox objComboBox=(ComboBox)sender;

            GroupBox objGroupBox = (GroupBox)((ComboBox)sender).Parent;

            for(int intC = 0;intC < objGroupBox.Controls.Count ; intC++)
            {
                if(objGroupBox.Controls[intC] is LinkLabel)
                {
                    if(((LinkLabel)objGroupBox.Controls[intC]).Enabled)
                    {
                        ((LinkLabel)objGroupBox.Controls[intC]).Enabled = false;
                    }
                }
            }

            // Clearing the text removes the placeholder so typing starts from empty.
            objComboBox.Text = Constants.EMPTY_STRING;                     
        }

        /// <summary>
        /// Method to change the color back to normal of the control when focus is lost
        /// </summary>
        /// <param name="objSender">Object</param>
        /// <param name="objEvent">EventArgs</param>
        private void LibraryControl_LostFocus(object sender, EventArgs e)
        {
            // Subscribed to a ControlPanel in SearchResults each time one of its items is
            // highlighted. Its list is expected at the panel's Controls[1].
            ControlPanel objCP = (ControlPanel)sender;

            // Every item whose background is not white is reset to white on black, which removes
            // the blue highlight SearchResults applied.
            ListView objLV = (ListView)objCP.Controls[1];

            for(int intC=0;intC<objLV.Items.Count;intC++)
            {
                if(objLV.Items[intC].BackColor!=Color.White)
                {
                    objLV.Items[intC].BackColor=Color.White;
                    objLV.Items[intC].ForeColor=Color.Black;
                }
            }            
        }

        /// <summary>
        /// Method to set the flags on the basis of advance search choices made by the user.
        /// </summary>
        /// <param name="strMenuItem">string</param>
        /// <param name="bChecked">boolean</param>
        private void SetAdvanceSearchFlags(string strMenuItem,bool bChecked)
        {
            // Flags are set from the check state the click handler passes in. MATCH_CASE maps to
            // case sensitivity, and the other item maps to whole-word mode.
            if(bChecked)
            {
                // The whole-word flag is set by any item text other than the localized MATCH_CASE
                // resource text, compared exactly.
                if(strMenuItem.ToString().Equals(m_objRM.GetString("MATCH_CASE")))
                {
                    m_bCaseSenseSearch=true;
                }
                else
                {
                     m_bWholeWordSearch=true;
                }
            }
            else
            {
                if(strMenuItem.ToString().Equals(m_objRM.GetString("MATCH_CASE")))
                {
                    m_bCaseSenseSearch=false;
                }
                else
                {
                    m_bWholeWordSearch=false;
                }
            }
        }

        /// <summary>
        /// Builds a pattern from m_strSearchValue and tests every panel caption and, for panels
        /// whose caption does not match, every item in the panel's list. Each hit is added to the
        /// parallel index lists, then the first is shown. Each child of Controls[0] must be a
        /// ControlPanel with a ListView at its Controls[1], or the casts throw.
        /// </summary>
        private bool Search()
        {
            bool bSearch = false;
            string strMethodName = "Search";

            // Empty or null-string queries are reported to the exception manager as critical and
            // return false without searching.
            if(m_strSearchValue != Constants.EMPTY_STRING && m_strSearchValue != Constants.NULL_STRING)
            {

                // Escaping turns every regex metacharacter in the user text into a literal, so
                // only the wildcard handling below restores any pattern meaning.
                StringBuilder objStrSrcValue=new StringBuilder(Regex.Escape(m_strSearchValue));

                if(!m_bWholeWordSearch)
                {

                    // A query starting with a letter or digit is anchored to the start of the
                    // text. For example, "but*" becomes "^but.*", which matches "Button" but not
                    // "ABut". A query starting with another character, such as "_x", stays
                    // unanchored and matches anywhere.
                    if(Regex.IsMatch(m_strSearchValue,@"^[A-Za-z0-9]"))
                    {
                        objStrSrcValue.Insert(0,'^');
                    }
                    // The escaped forms \? and \* become .? and .*, so '?' means an optional
                    // single character and '*' any run of characters. In whole-word mode neither
                    // is a wildcard.
                    if((m_strSearchValue.Contains("?")) || (m_strSearchValue.Contains("*")))
                    {
                        if(m_strSearchValue.Contains("?"))
                            objStrSrcValue.Replace(@"\?",".?");
                        if(m_strSearchValue.Contains("*"))
                            objStrSrcValue.Replace(@"\*",".*");                       
                    }
                    // The stored query is overwritten with the regex, so Compare and the next
                    // search see the pattern; the Enter handler restores the raw text before each
                    // search.
                    m_strSearchValue=objStrSrcValue.ToString(); 
                
                }

                // Loops over the panels of the OutlookControl at Controls[0], in their index
                // order, which is the order the hits are stepped through.
                for(int intPContainer=0;intPContainer<this.Controls[0].Controls.Count;intPContainer++)
                {
                    #region Comparison with panel text

                        // A caption hit records the panel alone, with item index -1, and skips its
                        // items.
                        bSearch=Compare(((ControlPanel)this.Controls[0].Controls[intPContainer]).CaptionText);

                        if(bSearch)
                        {
                            m_arrPanelIndex.Add(intPContainer);
                            m_arrItemIndex.Add(-1);
                        }
                        else
                        {
                            // Only when the caption does not match, every item in the panel's
                            // ListView is tested, and each match becomes its own hit.
                            for(int intLV=0;intLV<((ListView)((ControlPanel)this.Controls[0].Controls[intPContainer]).Controls[1]).Items.Count;intLV++)
                            {
                                //Comparison with Item text
                                bSearch=Compare(((ListView)((ControlPanel)this.Controls[0].Controls[intPContainer]).Controls[1]).Items[intLV].Text);

                                if(bSearch)
                                {
                                    m_arrPanelIndex.Add(intPContainer);
                                    m_arrItemIndex.Add(intLV);
                                }
                            }
                        }

                    #endregion
                }

                // ShowSearchResults handles all three cases: no hit, one hit, or several hits.
                ShowSearchResults();
                // Success here means only that the query was valid. The Enter handler checks the
                // hit lists to learn whether anything was found.
                bSearch = true;
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Search value and Search property value", enmExceptionType.Critical, "Help", "warning");
            }

            return bSearch;
        }

        /// <summary>
        /// In regex mode it tests for a pattern match anywhere in the text, subject to the '^'
        /// anchor Search may add. In whole-word mode it requires the whole string to equal the raw
        /// query under current-culture rules. The case flag chooses between the case-sensitive and
        /// case-insensitive form of each.
        /// </summary>
        private bool Compare(string strValue)
        {
            bool bFound=false;

            // In this branch m_strSearchValue holds the regex Search built, not the user's raw
            // text.
            if(!m_bWholeWordSearch)
            {
                // Incomplete String found and need to search for remaining portion.
                Match objMatch=null;
                
                if(!m_bCaseSenseSearch)
                {
                    // A match anywhere in the value succeeds unless the pattern starts with '^'.
                    // For example, "^box" matches "Box Panel" but not "Listbox".
                    objMatch = Regex.Match(strValue,m_strSearchValue, RegexOptions.IgnoreCase);
                    bFound = objMatch.Success;                  
                }
                else
                {
                    objMatch = Regex.Match(strValue,m_strSearchValue, RegexOptions.None);
                    bFound = objMatch.Success;
                }                
            }
            else
            {
                // In whole-word mode no pattern was built, so the raw query is compared to the
                // full value with no wildcards and no partial matches.
                if(!m_bCaseSenseSearch)
                {
                    bFound = strValue.Equals(m_strSearchValue , StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    bFound = strValue.Equals(m_strSearchValue , StringComparison.CurrentCulture);
                }
            }

            return bFound;
        }

        /// <summary>
        /// Method to show first search result from the ArrayList of indices for the given search string.
        /// </summary>
        private void ShowSearchResults()
        {
            // Both indices start at -1 and are read from the lists only when at least one hit
            // exists.
            int intPanelIndex = -1;
            int intItemIndex = -1;
            string strMethodName="ShowSearchResults";

            // A single hit is shown and then the lists are cleared, which keeps the Next and
            // Previous links disabled after the Enter handler runs.
            if(this.m_arrPanelIndex.Count == 1)
            {
                intPanelIndex = (int)this.m_arrPanelIndex[0];
                intItemIndex= (int)this.m_arrItemIndex[0];

                SearchResults(intPanelIndex,intItemIndex);
                this.m_arrPanelIndex.Clear();
                this.m_arrItemIndex.Clear();
            }
            else if(this.m_arrPanelIndex.Count > 1)
            {
                // With several hits, hit 0 is shown first. For example, 5 hits give Next 4 and
                // Previous 0, matching the counter rule on the fields.
                this.m_intNextClickCount = this.m_arrPanelIndex.Count - 1;
                this.m_intPreviousClickCount = 0;
                intPanelIndex = (int)this.m_arrPanelIndex[0];
                intItemIndex= (int)this.m_arrItemIndex[0];

                SearchResults(intPanelIndex,intItemIndex);
            }
            else
            {
                // No hits: a localized not-found message goes to the exception manager and the
                // lists stay empty.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED_ITEM_NOT_FOUND_IN_LIBRARY_CONTROL"), enmExceptionType.None, m_objRM.GetString("SEARCH_FOR_SOME_OTHER_ITEM"));
            }
        }

        /// <summary>
        /// Method to expand the ControlPanel for the given index
        /// </summary>
        /// <param name="intIndex">Integer</param>
        private void ExpandPanel(int intIndex)
        {
            // Keeps one panel open: every other expanded panel is collapsed and the target is
            // expanded if it is collapsed. An index past the last panel collapses all of them.
            for(int intC=0;intC < this.Controls[0].Controls.Count; intC++)
            {
                if(intC != intIndex)
                {
                    if(((ControlPanel)this.Controls[0].Controls[intC]).State == ExtendedPanelState.Expanded)
                    {
                        ((ControlPanel)this.Controls[0].Controls[intC]).Collapse();
                    }
                }
                else if(((ControlPanel)this.Controls[0].Controls[intC]).State == ExtendedPanelState.Collapsed)
                {                    
                    ((ControlPanel)this.Controls[0].Controls[intC]).Expand();               
                }
            }
        }

        /// <summary>
        /// Method to select the given item in the given panel.
        /// </summary>
        /// <param name="intPanelIndex">Integer</param>
        /// <param name="intItemIndex">Integer</param>
        private void SearchResults(int intPanelIndex,int intItemIndex)
        {
            // Shows one hit. A caption hit (item -1) expands its panel. An item hit focuses the
            // panel, highlights the item white on blue, scrolls it into view and then expands the
            // panel. A panel or item index out of range is reported through the exception manager
            // instead of thrown.
            string strMethodName="SearchResults";

            // -1 is the item index Search records when a panel caption, not an item, matched.
            if(intItemIndex == -1)
            {
                if(intPanelIndex < this.Controls[0].Controls.Count)
                {                    
                    this.ExpandPanel(intPanelIndex);
                    // Focus goes to the first panel under the OutlookControl, whichever panel was
                    // expanded.
                    this.Controls[0].Controls[0].Focus();
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED_PANEL_NOT_IN_LIBRARY_CONTROL"), enmExceptionType.None, m_objRM.GetString("SEARCH_FOR_SOME_OTHER_PANEL"));
                }
            }
            else
            {
                if(intPanelIndex < this.Controls[0].Controls.Count)
                {
                    // The item index is checked against the target panel's list before any item is
                    // touched.
                    if(intItemIndex < ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Items.Count)
                    {
                        ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Focus();
                        ((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Focus();

                        ((ControlPanel)this.Controls[0].Controls[intPanelIndex]).LostFocus += new EventHandler (LibraryControl_LostFocus);
                        
                        ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Items[intItemIndex].ForeColor=Color.White;
                        ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Items[intItemIndex].BackColor = Color.FromArgb(10,100,200);

                        // In Details and List views, setting TopItem scrolls the hit to the top
                        // row. The other views have no usable TopItem, so EnsureVisible is used
                        // for them.
                        View objListViewView = ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).View;

                        if((objListViewView == View.Details) ||(objListViewView == View.List))
                        {
                            ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).TopItem=((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Items[intItemIndex];
                        }
                        else
                        {
                            ((ListView)((ControlPanel)this.Controls[0].Controls[intPanelIndex]).Controls[1]).Items[intItemIndex].EnsureVisible();
                        }

                        // The panel is expanded after highlighting, and any other expanded panel
                        // collapses.
                        this.ExpandPanel(intPanelIndex);
                    }
                    else
                    {
                        // A stale or out-of-range item index, for example after the list changed
                        // since the search, is reported as not found instead of throwing.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED_ITEM_NOT_FOUND_IN_LIBRARY_CONTROL"), enmExceptionType.None, m_objRM.GetString("SEARCH_FOR_SOME_OTHER_ITEM"));
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED_PANEL_NOT_IN_LIBRARY_CONTROL"), enmExceptionType.None, m_objRM.GetString("SEARCH_FOR_SOME_OTHER_PANEL"));
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the hosted OutlookControl; it is null until Initialize has run.
        /// </summary>
        public IOutlookControl GetOutlookControl()
        {
            return m_objLC;
        }

        /// <summary>
        /// Method to handle event from subscribed object
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">EntityEventArgs</param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
        }
    }
}
