/*
 * Hosts a canvas in a user control, together with a search bar, a find and replace side panel and
 * zoom controls. A comma-separated feature string from the editor rules shows or hides those
 * controls. Callers run Connect, which creates the canvas and reads the features. They then run
 * Localize, which stores the resource manager that every label uses, and then Initialize, which
 * builds the controls and subscribes the canvas to the program entity's events; Uninitialize
 * removes those subscriptions. Search hits go into one shared list that the links, the Find button
 * and both Replace buttons step through, each with its own counter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

namespace ToolFramework
{
    public class GraphicalEditor : UserControl, IGraphicalEditor, IView, IMgr, ILocalizable, IHandler
    {
       #region User Defined Variables

		/// <summary>
		/// Stores the latest event as string
		/// </summary>
		private string m_strLastEvent=Constants.EMPTY_STRING;

		/// <summary>
		/// GraphicalFeatures
		/// </summary>
        public GraphicalFeatures Features
        {
            get
            {
                // The features live on the canvas, so this property reads and writes the canvas's
                // field. It can only be used after Connect has created the canvas.
                return m_objCanvas.m_objFeatures;
            }
            set
            {
                m_objCanvas.m_objFeatures=value;
            }

         }
       /// <summary>
       /// member variable of type IToolInfrastructure
       /// </summary>
		private IToolInfrastructure  m_objIToolInfrastructure;
        /// <summary>
        /// member variable of type IExceptionMgr
        /// </summary>
		private IExceptionMgr m_objIExceptionMgr;
        /// <summary>
        /// member variable of type IRuleMgr
        /// </summary>
		private IRuleMgr m_objIRulesMgr;
		/// <summary>
		/// Set only by Localize, and only when both of its arguments are non-null.
		/// InitializeComponent, InitializeAll and every handler build their texts from this field,
		/// so Localize has to run before Initialize.
		/// </summary>
		private System.Resources.ResourceManager m_objRM;
		private System.Globalization.CultureInfo m_objCultureInfo;
		/// <summary>
		/// Holds the localized HELP text plus a newline, set in InitializeAll. Hover handlers
		/// append their hint after it, and leaving the help panel shows it alone again.
		/// </summary>
		private string m_strHelp;
		/// <summary>
		/// Holds the hits of the current search as "row,column" strings that index the canvas block
		/// matrix, in the row-major order Search scans them. The list is created in InitializeAll,
		/// so handlers and Uninitialize rely on Initialize having run first. A search with exactly
		/// one hit leaves the list empty; see m_bSingleSearchResult.
		/// </summary>
		private ArrayList m_arrSearchResult;
		/// <summary>
		/// Holds the searched text. When whole-word search is off, Search overwrites it with the
		/// regex pattern it builds, and the replace methods later pass that same pattern to
		/// Regex.Replace.
		/// </summary>
		private string m_strSearchValue;
		/// <summary>
		/// Read again from the replace box on each Replace or Replace All click.
		/// </summary>
		private string m_strReplaceValue;
		/// <summary>
		/// Counts the hits after the current one that the Next link can still reach.
		/// ShowSearchResults sets it to Count minus one. The value -1 means the search box was just
		/// entered and no step has been taken yet.
		/// </summary>
		private int m_intNextClickCount;
		/// <summary>
		/// Counts the hits before the current one that the Previous link can step back to. Each
		/// Next or Previous step moves one unit from one of the two counters to the other.
		/// </summary>
		private int m_intPreviousClickCount;
		/// <summary>
		/// Index of the hit that the Find button, or Enter in the find box, selects next. It is set
		/// to 1 after a multi-hit search because ShowSearchResults has already selected hit 0. It
		/// goes back to 0 at the end of the list or when the find box gets focus.
		/// </summary>
		private int m_intFindClickCount;
		/// <summary>
		/// Case-sensitive flag, written by both the search box's context menu and the find panel's
		/// check box. Compare and both replace paths read it to choose between
		/// RegexOptions.IgnoreCase and RegexOptions.None.
		/// </summary>
		private bool m_bCaseSenseSearch;
		/// <summary>
		/// Whole-word flag, written by the same two places. When it is set, Search skips the regex
		/// rewrite and Compare tests equality of the whole name instead of running a regex match.
		/// </summary>
		private bool m_bWholeWordSearch;
		/// <summary>
		/// Set by ShowSearchResults when a search finds exactly one hit, which it selects and then
		/// removes from the list. The replace buttons then rename the selected shape instead of
		/// searching again. A multi-hit search, an invalid pattern or a completed single-hit
		/// replace clears it.
		/// </summary>
		private bool m_bSingleSearchResult;
		/// <summary>
		/// The entity passed to Connect. LoadFeatures looks up its type code in the rules manager,
		/// and GetParentEntity returns it.
		/// </summary>
		private Entity m_objProgramEntity;
		/// <summary>
		/// Created anew by every Connect call. All selection, zoom, block lookups and event
		/// handlers go through it.
		/// </summary>
		private Canvas m_objCanvas;
		/// <summary>
		/// Passed as the source name in every HandleInfo call this class makes.
		/// </summary>
		private string m_strFileName;
		/// <summary>
		/// Copied from the editor rule's m_strSourceView. It is used both to connect the canvas and
		/// to look up the rule that holds the feature string.
		/// </summary>
		private string m_strViewName;
        /// <summary>
        /// Set by LoadFeatures when the feature string contains allowsearch. When it is false,
        /// InitializeAll hides every search and find-replace control and collapses the function
        /// panel to zero width, and EventHandler ignores the Find and Replace menu codes.
        /// </summary>
        private bool m_bAllowSearch;
        /// <summary>
        /// Set by LoadFeatures for the allowhelp token. It decides whether the help label is
        /// visible and feeds the help panel height rules.
        /// </summary>
        private bool m_bAllowHelp;
        /// <summary>
        /// Set by LoadFeatures for the allowzoom token. It decides whether the zoom box and buttons
        /// are visible, and with it alone the help panel shrinks to a single row.
        /// </summary>
        private bool m_bAllowZoom;
		/// <summary>
		/// Member variable of type EditorRules
		/// </summary>
		private EditorRules m_objEditorRule;
		/// <summary>
		/// Member variable of type EditorsPrevState
		/// </summary>
		private EditorsPrevState m_ObjEditorState;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes m_strFileName
		/// </summary>
		public GraphicalEditor()
		{
            m_strFileName = "GraphicalEditor.cs";
        } 
		#endregion

		#region Methods Implementation

		/// <summary>
		/// This method creates the associations for the given ProgramEntity and Rules with Canvas associated with GraphicalEditor class
		/// </summary>
		/// <param name="objProgramEntity">Entity on which creation is being based upon</param>
		/// <param name="objIToolInfrastructure">Details about the infrastructure interface for communication between tool and framework</param>
		/// <param name="objEditorRule"> Rule associated with the GraphicalEditor</param>
        public void Connect(Entity objProgramEntity,IToolInfrastructure objIToolInfrastructure,EditorRules objEditorRule)
        {
            // A new canvas is built on every call, so a second Connect replaces the earlier canvas
            // together with its matrix and selection.
            m_objCanvas = new Canvas();
			m_objEditorRule=objEditorRule;
            m_objIToolInfrastructure=objIToolInfrastructure;
            // The exception manager is needed later by Search, ShowSearchResults and the replace
            // methods to report their messages.
            m_objIExceptionMgr=m_objIToolInfrastructure.GetIExceptionMgr();
            // The rules manager field stays unset when the plugin container returns none.
            // LoadFeatures then falls back to a default EditorRules object.
            if(m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr()!=null)
            {
                m_objIRulesMgr=m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            }
            m_objProgramEntity=objProgramEntity;
			// The view name is set before the canvas is connected and before LoadFeatures runs,
			// because both of them use it.
			m_strViewName=objEditorRule.m_strSourceView;
            m_objCanvas.Connect(objIToolInfrastructure,objProgramEntity,m_strViewName);
			// LoadFeatures needs the rules manager, the program entity and the view name, so it
			// runs last.
			LoadFeatures();
        }

		/// <summary>
		/// This method initializes the Canvas and the Toolbar associated with this grapgical editor
		/// </summary>
		/// <returns> Returns true,if the initialization of graphical editor is successful, else returns false.</returns>
        public bool Initialize()
        {
            bool bReturnValue = false;
            // InitializeComponent reads m_objRM for the control texts, so Localize must already
            // have run. InitializeAll then positions and wires the controls this call creates.
            InitializeComponent();
            // The result is the canvas Initialize result, which InitializeAll also uses to decide
            // whether the canvas is added to the controls.
            bReturnValue=InitializeAll();
            // Reloads the features and applies the help panel height rules once more after the
            // layout is built.
            RefreshView();
            return bReturnValue;
        }

		/// <summary>
		/// This method uninitializes the canvas before closing the tool
		/// </summary>
		/// <returns>Returns false</returns>
        public bool Uninitialize()
        {
            bool bReturnValue = false;
			// Empties the hit list so that no stale "row,column" entries survive into a later
			// Initialize.
			m_arrSearchResult.Clear();
			// Detaches the canvas handlers from the same entity that InitializeAll subscribed to,
			// before the canvas itself is uninitialized.
			UnSubscribeAll(m_objCanvas.m_objProgramEntity);
            m_objCanvas.Uninitialize();
			return bReturnValue;
        }

        public void ExecuteTest()
        {

        }

		/// <summary>
		/// This method sets Culture and the Resource Manager
		/// </summary>
		/// <param name="objCultureInfo">CultureInfo with which cluture of the canvas is set</param>
		/// <param name="objRM">objRM ResourceManager represtative of the resource file, with which resources of tool is set</param>
        public void  Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // The thread cultures change only when both arguments are given, but the canvas
            // receives the arguments either way, null or not.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Both the culture and the UI culture of the calling thread are switched. This
                // affects formatting and resource lookups on that thread beyond this control.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
            m_objCanvas.Localize(objCultureInfo, objRM);
        }

		/// <summary>
		/// This method returns the currently occupying Canvas
		/// </summary>
		/// <returns>Returns the canvas, which is currently occupying</returns>
		public Canvas GetCanvas ()
		{
			return m_objCanvas;
		}

		/// <summary>
		/// This method displays the given text with the given font in the specified location
		/// </summary>
		/// <param name="strText">Text to be displayed in the canvas</param>
		/// <param name="objFont">Font in which the text will be displayed</param>
		/// <param name="objColor">Color in which the text will be displayed</param>
		/// <param name="enmLocation">Location where the text will be displayed in canvas</param>
		/// <returns> Returns true,if the text is readily displayed in the canvas, else returns false</returns>
		public bool DisplayText(string strText, Font objFont, Color objColor, enmDisplayLocation enmLocation)
        {
            bool bReturnValue = true;
            // Passes the call straight to the canvas, whose result becomes the return value.
            bReturnValue = m_objCanvas.SetDisplayText(strText, objFont, objColor, enmLocation);
            return bReturnValue;
        }
		
		protected override void OnPaint(PaintEventArgs e)
        {
            // ZoomIn, ZoomOut and Zoom change the canvas level without touching the zoom box, so
            // each paint copies the level, multiplied by 100, into the box.
            float fZoomLevel = m_objCanvas.Fzoomlevel;
            string strValue = Constants.EMPTY_STRING + fZoomLevel * 100;
            // The box text is written only when it differs, so a paint does not rewrite it every
            // time.
            if (m_objZoomCombo.Text!=strValue)
                m_objZoomCombo.Text = strValue;
            // Invalidating the canvas here makes it repaint whenever the editor itself repaints.
            m_objCanvas.Invalidate();
            base.OnPaint(e);
            
        }

        private void LoadFeatures()
        {
            // A default rule is used when no rules manager exists, so the feature string then
            // comes from a freshly constructed EditorRules.
            EditorRules  objRule = new EditorRules();
            // The rule is looked up for the double-click mode under the current view name.
            string strMode=Constants.STRING_DOUBLE_CLICK;
            string strValue= Constants.EMPTY_STRING;
            int iCategory=0;
			if(m_objProgramEntity!=null && m_objIRulesMgr!=null && m_objIRulesMgr.GetPropertyValue(m_objProgramEntity.EntityTypeCode,"Category") != null &&  m_objIRulesMgr.GetPropertyValue(m_objProgramEntity.EntityTypeCode,"Category") != Constants.EMPTY_STRING)
				iCategory=Convert.ToInt32( m_objIRulesMgr.GetPropertyValue(m_objProgramEntity.EntityTypeCode,"Category"));
            
			if(m_objIRulesMgr!=null)
				m_objIRulesMgr.GetEditorRuleForEntity(m_objProgramEntity.EntityTypeCode,strMode,m_strViewName, ref objRule);
            // A null feature string leaves strValue at Constants.EMPTY_STRING, which skips the
            // token loop.
            if(objRule.m_strFeatures!=null)
                strValue=objRule.m_strFeatures;
            // Tokens are lowercased but not trimmed. "AllowSearch,AllowZoom" sets both flags, but
            // a space after the comma stops the second token from matching.
            if (strValue != Constants.NULL_STRING && strValue != Constants.EMPTY_STRING)
            {
                    foreach (string strTemp in strValue.Split(','))
                    {
                        // Unknown tokens fall through the switch. The flags are only ever set to
                        // true here, so a later call from RefreshView cannot switch a feature off.
                        switch (strTemp.ToLower())
                        {
                            case "allowsearch":
                                m_bAllowSearch = true;
                                break;
                            case "allowhelp":
                                m_bAllowHelp = true;
                                break;
                            case "allowzoom":
                                m_bAllowZoom = true;
                                break;
                        }

                    }
            }
            // The whole string, including tokens this method ignores, goes to the canvas, which
            // applies its own features from it.
            m_objCanvas.LoadFeatures(strValue);

            
        }

        private bool InitializeAll()
        {
            bool bReturnValue = false;
			// A fresh hit list on each Initialize. The -1 counters mark that no Next or Previous
			// step has happened yet.
			m_arrSearchResult=new ArrayList();
            m_intNextClickCount = -1;
            m_intPreviousClickCount = -1;
            m_strHelp = m_objRM.GetString("HELP") + "\n";
            m_strSearchValue = Constants.EMPTY_STRING;
            m_strReplaceValue = Constants.EMPTY_STRING;
			// The canvas initialization result decides both the return value and whether the
			// canvas is added to this control.
			bReturnValue=m_objCanvas.Initialize();
			// Each Subscribe method first removes the canvas handler and then adds it, so
			// repeating Initialize does not attach it twice. All of them target the entity the
			// canvas received in Connect.
			SubscribeEntityAdded(m_objCanvas.m_objProgramEntity);
            SubscribeEntityRemoved(m_objCanvas.m_objProgramEntity);
            SubscribeEntityReplaced(m_objCanvas.m_objProgramEntity);
            SubscribePropertyValueChanged(m_objCanvas.m_objProgramEntity);
            // Gives the canvas the first tab position in the editor.
            m_objCanvas.TabIndex = 0;
            if (bReturnValue)
            {
                m_objCanvas.BorderStyle = BorderStyle.FixedSingle;
                m_objCanvas.AutoScroll = true;
                this.Controls.Add(m_objCanvas);
            }
            if (!m_bAllowSearch)
            {
                // Without search, every search-bar and find-panel control is hidden. The help
                // label is hidden too, even when help is allowed.
                m_objReplaceActiveButton.Visible = false;
                m_objGoButton.Visible = false;
                m_objSearchCombo.Visible = false;
                m_objPreviousLink.Visible = false;
                m_objNextLink.Visible = false;
                m_objPipeLabel.Visible = false;
                m_objHelpLabel.Visible = false;
                m_objCaseSenseCheck.Visible = false;
                m_objWholeWordCheck.Visible = false;
                m_objFindOptionsGroup.Visible = false;
                m_objFindCombo.Visible = false;
                m_objReplaceCombo.Visible = false;
                m_objReplaceButton.Visible = false;
                m_objReplaceallButton.Visible = false;
                m_objReplaceLabel.Visible = false;
                m_objFindReplaceLabel.Visible = false;
                m_objAdvancedFindButton.Visible = false;
                m_objCloseFindButton.Visible = false;

            }
            m_objReplaceActiveButton.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            // Handlers are wired whether or not their controls are visible; hidden controls simply
            // cannot be clicked.
            m_objReplaceActiveButton.Click += new EventHandler(ReplaceActiveButton_Click);
            m_objReplaceActiveButton.MouseMove += new MouseEventHandler(ReplaceActiveButton_MouseMove);
            m_objGoButton.AutoSize = true;
            m_objGoButton.Top = 4;
            m_objGoButton.Click += new EventHandler(GoButton_Click);
            m_objGoButton.MouseMove += new MouseEventHandler(GoButton_MouseMove);
            m_objSearchCombo.GotFocus += new EventHandler(SearchCombo_GotFocus);
            m_objSearchCombo.LostFocus += new EventHandler(SearchCombo_LostFocus);
            m_objSearchCombo.KeyDown += new KeyEventHandler(SearchCombo_KeyDown);
            m_objSearchCombo.MouseMove += new MouseEventHandler(SearchCombo_MouseMove);
            // Item 0 toggles match case and item 1 toggles whole word. Both share one handler,
            // which tells them apart by their text.
            MenuItem[] arrMenuItems = { new MenuItem (m_objRM.GetString("MATCH_CASE")),new MenuItem(m_objRM.GetString("MATCH_WHOLE_WORD"))};
            arrMenuItems[0].Click += new EventHandler(SearchComboContextMenu_Click);
            arrMenuItems[1].Click += new EventHandler(SearchComboContextMenu_Click);
            m_objSearchCombo.ContextMenu=new ContextMenu(arrMenuItems);
            m_objSearchCombo.AutoCompleteMode = AutoCompleteMode.Suggest;
            m_objSearchCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
            m_objSearchCombo.FlatStyle = FlatStyle.Standard;
            m_objSearchCombo.Anchor= AnchorStyles.Right  ;
            m_objSearchCombo.Top = m_objGoButton.Top;
            // Places the search box ten pixels left of the Go button: its left edge is the
            // button's X minus its own width minus 10. With the designer sizes that gives 213 −
            // 125 − 10 = 78.
            m_objSearchCombo.Left = m_objGoButton.Location.X - (m_objSearchCombo.Right - m_objSearchCombo.Left) - 10;
            // The Previous and Next links and the pipe between them sit on one row, 7 pixels below
            // the search box.
            m_objPreviousLink.Top = m_objSearchCombo.Bottom + 7;
            m_objNextLink.Top = m_objPreviousLink.Top;
            m_objPipeLabel.Top = m_objPreviousLink.Top;
            m_objPreviousLink.Click += new EventHandler(PreviousLink_Click);
            m_objPreviousLink.MouseMove += new MouseEventHandler(PreviousLink_MouseMove);
            m_objPreviousLink.DoubleClick += new EventHandler(PreviousLink_DoubleClick);
            m_objNextLink.Click += new EventHandler(NextLink_Click);
            m_objNextLink.MouseMove+= new MouseEventHandler(NextLink_MouseMove);
            m_objNextLink.DoubleClick += new EventHandler(NextLink_DoubleClick);
            if (!m_bAllowHelp)
            {
                // When help is not allowed the label is hidden, but the help panel itself remains
                // for search or zoom.
                m_objHelpLabel.Visible = false;
            }
            m_objHelpLabel.Top = m_objSearchCombo.Top;
            m_objHelpLabel.Text = m_strHelp;
            m_objHelpLabel.AutoEllipsis = true;
                // The zoom controls show only when the features allow zoom. The layout below
                // positions them either way.
                m_objZoomCombo.Visible = m_bAllowZoom;
                m_objZoominButton.Visible = m_bAllowZoom;
                m_objZoomoutButton.Visible = m_bAllowZoom;
                m_objZoomCombo.Top = m_objPreviousLink.Top;
                // The zoom box sits 3 pixels left of the Previous link. With the designer values
                // that gives 153 − (42 + 3) = 108.
                m_objZoomCombo.Left = m_objPreviousLink.Left - (m_objZoomCombo.Width + 3);
                m_objZoomCombo.DropDownStyle = ComboBoxStyle.DropDownList;

                // The items run from largest to smallest, so index 0 is 100 and a higher index
                // means a smaller zoom. ZoominButton_Click and ZoomoutButton_Click step the index
                // based on this order.
                string[] strItems = { "100", "80", "60", "40", "20" };
                m_objZoomCombo.Items.AddRange(strItems);

                // Starts the box at the first item, which is 100.
                m_objZoomCombo.Text =  m_objZoomCombo.Items[0].ToString();
                m_objZoomCombo.Anchor = AnchorStyles.Right;
                m_objZoomCombo.SelectionChangeCommitted += new EventHandler(ZoomCombo_SelectionChangeCommitted);
                m_objZoomCombo.MouseMove += new MouseEventHandler(ZoomCombo_MouseMove);

                m_objZoomoutButton.Height = m_objZoomCombo.Height;
                m_objZoomoutButton.Top = m_objZoomCombo.Top;
                // The zoom-out button sits 3 pixels left of the zoom box, and the zoom-in button
                // sits 1 pixel left of the zoom-out button.
                m_objZoomoutButton.Left = m_objZoomCombo.Left - (m_objZoomoutButton.Width + 3);
                m_objZoomoutButton.Anchor = AnchorStyles.Right;
                m_objZoomoutButton.Click += new EventHandler(ZoomoutButton_Click);
                m_objZoomoutButton.MouseMove += new MouseEventHandler(ZoomoutButton_MouseMove);

                m_objZoominButton.Height = m_objZoomCombo.Height;
                m_objZoominButton.Top = m_objZoomoutButton.Top;
                m_objZoominButton.Left = m_objZoomoutButton.Left-(m_objZoominButton.Width + 1);
                m_objZoominButton.Anchor = AnchorStyles.Right;
                m_objZoominButton.Click += new EventHandler(ZoominButton_Click);
                m_objZoominButton.MouseMove += new MouseEventHandler(ZoominButton_MouseMove);

                m_objHelpPanel.Visible = true;
                // With no feature allowed, the help panel collapses to zero height and the canvas
                // moves up to the top.
                if (!m_bAllowHelp && !m_bAllowSearch && !m_bAllowZoom)
                {
                    m_objHelpPanel.Height = 0;

                }
                else 
                {
                    // With zoom alone, the panel shrinks to one row and the zoom controls move up
                    // to y 4, aligned with the Previous link. With 21-pixel combos the height is
                    // 21 + 8 = 29.
                    if (m_bAllowZoom && !m_bAllowHelp && !m_bAllowSearch)
                    {
                        m_objHelpPanel.Height = m_objZoomCombo.Height + 8;
                        m_objZoomCombo.Top = 4;
                        m_objZoominButton.Top = m_objZoomCombo.Top;
                        m_objZoomoutButton.Top = m_objZoomCombo.Top;
                        m_objZoomCombo.Left = m_objPreviousLink.Left;
                        m_objZoomoutButton.Left = m_objZoomCombo.Left - (m_objZoomoutButton.Width + 3);
                        m_objZoominButton.Left = m_objZoomoutButton.Left - (m_objZoominButton.Width + 1);
                    }
                    else
                    {
                        // Otherwise there are two rows: with both combos 21 pixels high the height
                        // is 21 + 21 + 25 = 67.
                        m_objHelpPanel.Height = m_objSearchCombo.Height + m_objZoomCombo.Height + 25;
                    }
                }
                m_objHelpPanel.AutoSizeMode = AutoSizeMode.GrowOnly;
                m_objHelpPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                m_objHelpPanel.BorderStyle = BorderStyle.FixedSingle;
                m_objHelpPanel.MouseLeave += new EventHandler(HelpPanel_MouseLeave);
            m_objInfoActivateButton.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
            m_objInfoActivateButton.Click += new EventHandler(InfoActivateButton_Click);
            // Places the info button 5 pixels in from the right edge of the find panel.
            m_objInfoActivateButton.Left = m_objFindReplacePanel.Right - (m_objInfoActivateButton.Right - m_objInfoActivateButton.Left) - 5;
            m_objInfoActivateButton.MouseMove += new MouseEventHandler(InfoActivateButton_MouseMove);
            // Both side panels dock left. ReplaceActiveButton_Click and InfoActivateButton_Click
            // keep only one of them visible at a time.
            m_objFindReplacePanel.Dock = DockStyle.Left;
            m_objFindReplacePanel.BorderStyle = BorderStyle.FixedSingle;
            m_objFunctionPanel.Dock = DockStyle.Left;
            m_objFunctionPanel.Anchor=(((AnchorStyles.Top | AnchorStyles.Left)));
            // Without search, the function panel's width moves to the help panel and the function
            // panel becomes zero wide. With the designer width of 34, the help panel grows by 34.
            if (!m_bAllowSearch)
            {
                m_objHelpPanel.Width = m_objHelpPanel.Width + m_objFunctionPanel.Width ;
                m_objFunctionPanel.Width = 0;
            }
            
            // The find box fills the find panel except for a 3-pixel margin, and the replace box
            // below copies that width.
            m_objFindCombo.Width = m_objFindReplacePanel.Width - 3;
            m_objFindCombo.GotFocus += new EventHandler(FindCombo_GotFocus);
            m_objFindCombo.KeyDown += new KeyEventHandler(FindCombo_KeyDown);
            m_objFindCombo.MouseMove += new MouseEventHandler(FindCombo_MouseMove);
            m_objCaseSenseCheck.CheckedChanged += new EventHandler(CaseSenseCheck_CheckedChanged);
            m_objWholeWordCheck.CheckedChanged += new EventHandler(WholeWordCheck_CheckedChanged);
            m_objReplaceCombo.Width = m_objFindCombo.Width;
            // Tabbing goes from the find box straight to the replace box.
            m_objReplaceCombo.TabIndex = m_objFindCombo.TabIndex + 1;
            m_objReplaceCombo.MouseMove += new MouseEventHandler(ReplaceCombo_MouseMove);
            m_objReplaceButton.Click += new EventHandler(ReplaceButton_Click);
            m_objReplaceButton.MouseMove += new MouseEventHandler(ReplaceButton_MouseMove);
            m_objReplaceallButton.Click += new EventHandler(ReplaceallButton_Click);
            m_objReplaceallButton.MouseMove += new MouseEventHandler(ReplaceallButton_MouseMove);
            m_objAdvancedFindButton.Click += new EventHandler(AdvancedFindButton_Click);
            m_objAdvancedFindButton.MouseMove += new MouseEventHandler(AdvancedFindButton_MouseMove);
            m_objCloseFindButton.Click += new EventHandler(CloseFindButton_Click);
            m_objCloseFindButton.MouseMove += new MouseEventHandler(CloseFindButton_MouseMove);

             //Canvas alignment
            m_objCanvas.Top = m_objHelpPanel.Bottom ; 
            // The canvas starts right of the function panel and below the help panel, which is set
            // just above.
            m_objCanvas.Left = m_objFunctionPanel.Right ;
            m_objHelpPanel.Left = m_objFunctionPanel.Right;
            m_objHelpPanel.Width = m_objHelpPanel.Width + 85;
            // The help label ends 10 pixels before the search box, so its text does not run under
            // it.
            m_objHelpLabel.Width = m_objSearchCombo.Left - m_objHelpLabel.Left - 10; 
            // The canvas fills the rest of the editor. With the designer size of 366 by 351, a
            // 34-pixel function panel and a 67-pixel help panel, it gets 332 by 280.
            m_objCanvas.Size = new Size(this.Width - m_objFunctionPanel.Width, this.Height - m_objHelpPanel.Height - 4);
            m_objCanvas.MaximumSize = new Size(35000, 35000);
            this.AutoScroll = false;
            m_objCanvas.AutoScrollMinSize = new Size(4000, 4000);
            m_objCanvas.BorderStyle = BorderStyle.FixedSingle;
            m_objCanvas.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Anchored on all four sides, so the canvas resizes with the editor.
            m_objCanvas.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            m_objHelpPanel.BackColor =  ProfessionalColors.RaftingContainerGradientBegin;
            m_objHelpPanel.BorderStyle = BorderStyle.None;
            m_objFunctionPanel.BackColor=ProfessionalColors.RaftingContainerGradientBegin;
            m_objFunctionPanel.BorderStyle = BorderStyle.None;
            m_objFindReplacePanel.BackColor = ProfessionalColors.RaftingContainerGradientBegin;
            m_objFindReplacePanel.BorderStyle = BorderStyle.None;
            return bReturnValue;
        }

		/// <summary>
		/// This event handles the key down event
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A KeyEventArgs that contains the event data. </param>
		private void SearchCombo_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox objSender = (ComboBox)sender;
            // Only Enter with real text starts a search. The localized placeholder text counts as
            // no input.
            if (e.KeyCode == Keys.Return && objSender.Text != Constants.NULL_STRING && objSender.Text != Constants.EMPTY_STRING && objSender.Text != m_objRM.GetString("TYPE_HERE_TO_SEARCH"))
            {
                // Old hits are cleared first because Search appends to the list rather than
                // replacing it.
                if (m_arrSearchResult.Count > 0)
                {
                    m_arrSearchResult.Clear();
                }
                m_strSearchValue = objSender.Text;
                // Adds the value to the drop-down on every Enter, even when it is already listed.
                m_objSearchCombo.Items.Add(m_strSearchValue);
                Search();
            }
        }

		/// <summary>
		/// This event is fired when a control receives input focus.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An EventArgs that contains the event data. </param>
		private void SearchCombo_GotFocus(object sender, EventArgs e)
        {
            // Runs only while the placeholder is showing. It clears the box, shows the
            // context-menu hint, drops old hits and sets both counters to -1, which brings the
            // links' hover hint back to its first text.
            if (m_objSearchCombo.Text == m_objRM.GetString("TYPE_HERE_TO_SEARCH"))
            {
                m_objSearchCombo.Text = Constants.EMPTY_STRING;
                m_objHelpLabel.Text = m_objRM.GetString("RIGHT_CLICK_TO_CHOOSE_ADVANCED_OPTIONS");
                m_arrSearchResult.Clear();
                m_intNextClickCount = -1;
                m_intPreviousClickCount = -1;
            }
        }

		/// <summary>
		/// This event is fired when a control loses the input focus.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An EventArgs that contains the event data. </param>
		private void SearchCombo_LostFocus(object sender, EventArgs e)
        {
            // An emptied box gets the placeholder back, which the search checks then treat as no
            // input.
            if (m_objSearchCombo.Text == Constants.EMPTY_STRING)
            {
                m_objSearchCombo.Text = m_objRM.GetString("TYPE_HERE_TO_SEARCH");
            }
        }

        private void ZoomCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Item text is a percentage, so choosing "60" sets the level to 60 / 100f = 0.6.
            m_objCanvas.Fzoomlevel = Convert.ToInt32(m_objZoomCombo.SelectedItem.ToString()) / 100f;
            m_objCanvas.Invalidate();
        }

        private void SearchComboContextMenu_Click(object sender, EventArgs e)
        {
            MenuItem objSender = (MenuItem)sender;
            // The parent of each item is the ContextMenu built in InitializeAll.
            ContextMenu objContextMenu = (ContextMenu)objSender.Parent;
            for (int intTemp = 0; intTemp < objContextMenu.MenuItems.Count; intTemp++)
            {
                // Items are matched by text, so the clicked item's check mark and its flag are
                // both toggled.
                if (objContextMenu.MenuItems[intTemp].Text == objSender.Text)
                {
                    if (!objContextMenu.MenuItems[intTemp].Checked)
                    {
                        objContextMenu.MenuItems[intTemp].Checked = true;
                        SetAdvanceSearchFlags(objContextMenu.MenuItems[intTemp].Text, true);
                    }
                    else
                    {
                        objContextMenu.MenuItems[intTemp].Checked = false;
                        SetAdvanceSearchFlags(objContextMenu.MenuItems[intTemp].Text, false);
                    }
                    // The label reports the combined state of the two flags. The find panel's
                    // check boxes write the same flags but are not updated here.
                    if (m_bWholeWordSearch && m_bCaseSenseSearch)
                    {
                        m_objHelpLabel.Text = m_objRM.GetString("CASE_SENSITIVE") + " " + m_objRM.GetString("AND") + " " + m_objRM.GetString("WHOLE_WORD") + " " + m_objRM.GetString("SEARCH");
                    }
                    else if (m_bCaseSenseSearch && !m_bWholeWordSearch)
                    {
                        m_objHelpLabel.Text = m_objRM.GetString("CASE_SENSITIVE") + " " + m_objRM.GetString("SEARCH");
                    }
                    else if (m_bWholeWordSearch && !m_bCaseSenseSearch)
                    {
                        m_objHelpLabel.Text = m_objRM.GetString("WHOLE_WORD") + " " + m_objRM.GetString("SEARCH");
                    }
                    else if (!m_bCaseSenseSearch && !m_bWholeWordSearch)
                    {
                        m_objHelpLabel.Text = m_objRM.GetString("ANY_WORD") + " " + m_objRM.GetString("AND") + " " + m_objRM.GetString("CASE_INSENSITIVE") + " " + m_objRM.GetString("SEARCH");
                    }
                }
            }
        }
		
        private void NextLink_Click(object sender, EventArgs e)
        {
            int intRow= -1;
            int intColomn = -1;
            // Stepping needs at least two hits. With fewer, including an empty list after a
            // one-hit search, the one-place message is shown instead.
            if (m_arrSearchResult.Count > Constants.INT_1)
            {
                if (m_intNextClickCount > Constants.INT_0)
                {
                    // With 3 hits, a search leaves next at 2 and previous at 0. Next then selects
                    // index 3 − 2 = 1, then index 2, and the third click shows the no-more
                    // message.
                    String strCellCoordinate = m_arrSearchResult[m_arrSearchResult.Count - m_intNextClickCount].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');
                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[1]);
                        // A cell is selected only when its row and column are non-negative and the
                        // block is still there. Selection goes through the entity's Id property.
                        if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                        {
                            m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                        }
                    }
                    m_intNextClickCount--;
                    m_intPreviousClickCount++;
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("RESULTS");
                }
                
            }
            else
            {
                m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_IS_FOUND_IN_1_PLACE");
            }
        }
		
        private void PreviousLink_Click(object sender, EventArgs e)
        {
            int intRow = -1;
            int intColomn = -1;
            if (m_arrSearchResult.Count > Constants.INT_1)
            {
                if (m_intPreviousClickCount > Constants.INT_0)
                {
                    // Previous uses index previous − 1. After two Next steps over 3 hits, previous
                    // is 2, so it selects hit 1 and then hit 0, with next rising back to 2.
                    String strCellCoordinate = m_arrSearchResult[m_intPreviousClickCount - 1].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(','); 
                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[1]);
                        if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                        {
                            m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                        }
                    }
                    m_intPreviousClickCount--;
                    m_intNextClickCount++;
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("RESULTS");
                }
            }
            else
            {
                m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_IS_FOUND_IN_1_PLACE");
            }
        }

        private void ZoominButton_Click(object sender, EventArgs e)
        {
            // The level is first reset from the selected item, so each step starts from the box
            // and not from a level set by ZoomIn or Zoom.
            m_objCanvas.Fzoomlevel = Convert.ToInt32(m_objZoomCombo.SelectedItem.ToString()) / 100f;
            // The quotient of the selected percentage by INT_10 picks the case. With INT_10 as
            // ten, "60" gives 6: the selection moves up to "80" and the level goes from 0.6 to
            // 0.8.
            int iCheckForRange = Convert.ToInt32(m_objZoomCombo.SelectedItem.ToString()) / Constants.INT_10;
            switch (iCheckForRange)
            {
                case Constants.INT_2:
                case Constants.INT_4:
                case Constants.INT_6:
                case Constants.INT_8:
                    // Moving the index down by one selects the next larger percentage, because the
                    // items run in descending order.
                    m_objZoomCombo.SelectedIndex = m_objZoomCombo.SelectedIndex - Constants.INT_1;
                    m_objCanvas.Fzoomlevel = (float)m_objCanvas.Fzoomlevel + 0.2f;
                    break;
                case Constants.INT_10:
                    break;
                default:
                    // Any value outside the cases snaps back to the first item and a level of 1.
                    m_objZoomCombo.SelectedIndex = 0;
                    m_objCanvas.Fzoomlevel = 1;
                    break;
            }
            m_objCanvas.Invalidate();
        }

        private void ZoomoutButton_Click(object sender, EventArgs e)
        {
            // Mirrors ZoominButton_Click. The level is reset from the box, the index moves one
            // step toward smaller percentages, and the level drops by 0.2; "100" becomes "80" and
            // 0.8.
            m_objCanvas.Fzoomlevel = Convert.ToInt32(m_objZoomCombo.SelectedItem.ToString()) / 100f;
            int iCheckForRange = Convert.ToInt32(m_objZoomCombo.SelectedItem.ToString()) / Constants.INT_10;
            switch (iCheckForRange)
            {
                case Constants.INT_4:
                case Constants.INT_6:
                case Constants.INT_8:
                case Constants.INT_10:
                    m_objZoomCombo.SelectedIndex = m_objZoomCombo.SelectedIndex + Constants.INT_1;
                    m_objCanvas.Fzoomlevel = (float)m_objCanvas.Fzoomlevel - 0.2f;
                    break;
                case Constants.INT_2:
                    break;
                default:
                    // Any other value snaps to the last item and a level of 0.2.
                    m_objZoomCombo.SelectedIndex = (m_objZoomCombo.Items.Count - Constants.INT_1);
                    m_objCanvas.Fzoomlevel = 0.2f;
                    break;
            }
            m_objCanvas.Invalidate();
        }

        private void GoButton_Click(object sender, EventArgs e)
        {
            // Uses the same input check as SearchCombo_KeyDown. An empty box or the placeholder
            // does not search.
            if (m_objSearchCombo.Text != Constants.NULL_STRING && m_objSearchCombo.Text != Constants.EMPTY_STRING && m_objSearchCombo.Text != m_objRM.GetString("TYPE_HERE_TO_SEARCH"))
            {
                if (m_arrSearchResult.Count > Constants.INT_0)
                {
                    m_arrSearchResult.Clear();
                }
                m_strSearchValue = m_objSearchCombo.Text;
                // Unlike pressing Enter, the Go button adds a value to the drop-down only when it
                // is not listed yet.
                if (!m_objSearchCombo.Items.Contains(m_strSearchValue))
                    m_objSearchCombo.Items.Add(m_strSearchValue);

                Search();
            }
            m_objHelpLabel.Text = Constants.EMPTY_STRING;
        }

        private void NextLink_DoubleClick(object sender, EventArgs e)
        {
            // Repeats the same Next step as NextLink_Click, with the same counters, for a double
            // click.
            int intRow = -1;
            int intColomn = -1;
            if (m_arrSearchResult.Count > Constants.INT_1)
            {
                if (m_intNextClickCount > Constants.INT_0)
                {
                    String strCellCoordinate = m_arrSearchResult[m_arrSearchResult.Count - m_intNextClickCount].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');
                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[1]);
                        if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                        {
                            m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                        }
                    }
                    m_intNextClickCount--;
                    m_intPreviousClickCount++;
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("RESULTS");
                }

            }
            else
            {
                m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_IS_FOUND_IN_1_PLACE");
            }
        }

        private void PreviousLink_DoubleClick(object sender, EventArgs e)
        {
            // Repeats the same Previous step as PreviousLink_Click, with the same counters, for a
            // double click.
            int intRow = -1;
            int intColomn = -1;
            if (m_arrSearchResult.Count > Constants.INT_1)
            {
                if (m_intPreviousClickCount > Constants.INT_0)
                {
                    String strCellCoordinate = m_arrSearchResult[m_intPreviousClickCount - 1].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');
                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[1]);
                        if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                        {
                            m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                        }
                    }
                    m_intPreviousClickCount--;
                    m_intNextClickCount++;
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("RESULTS");
                }
            }
            else
            {
                m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_IS_FOUND_IN_1_PLACE");
            }
        }
		
        private void FindCombo_GotFocus(object sender, EventArgs e)
        {
            // Entering the find box resets the button label from Find Next back to Find and hides
            // Close. The next step then starts at hit 0.
            if (m_objAdvancedFindButton.Text == m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT"))
            {
                m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
            }
            m_objCloseFindButton.Visible = false;
            m_intFindClickCount = Constants.INT_0;
            m_intPreviousClickCount = Constants.INT_0;
        }

        private void FindCombo_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox objSender = (ComboBox)sender;
            bool bResult = false;
            string strMethodName = "FindCombo_KeyDown";
            if (e.KeyCode == Keys.Return)
            {
                int intRow = -1;
                int intColomn = -1;
                // With an empty list, Enter starts a new search. Otherwise it steps to the next
                // stored hit, just as AdvancedFindButton_Click does.
                if (m_arrSearchResult.Count == Constants.INT_0)
                {
                    if (m_objAdvancedFindButton.Text.Equals(m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT")))
                    {
                        m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
                    }
                    m_objCloseFindButton.Visible = false;
                    m_strSearchValue = m_objFindCombo.Text;
                    // Empty input only returns focus to the find box; no search runs.
                    if (m_strSearchValue == Constants.EMPTY_STRING)
                    {
                        m_objFindCombo.Focus();
                    }
                    else
                    {
                        if (!m_objFindCombo.Items.Contains(m_strSearchValue))
                            m_objFindCombo.Items.Add(m_strSearchValue);
                        bResult = Search();
                        if (bResult)
                        {
                            // With several hits, the counter becomes 1 because ShowSearchResults
                            // already selected hit 0. The button is renamed Find Next and takes
                            // focus, so later presses step on.
                            if (m_arrSearchResult.Count > Constants.INT_1)
                            {
                                m_intFindClickCount++;
                                m_objAdvancedFindButton.Text = m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT");
                                m_objAdvancedFindButton.Focus();
                            }
                        }
                    }
                }
                else
                {
                    // Selects the hit at the counter and advances it. With 3 hits, presses select
                    // hits 1 and 2, and the next press reaches the end.
                    if (m_intFindClickCount < m_arrSearchResult.Count)
                    {
                        String strCellCoordinate = m_arrSearchResult[m_intFindClickCount].ToString();
                        string[] arrCellCoordinates = strCellCoordinate.Split(',');

                        if (arrCellCoordinates.Length == 2)
                        {
                            intRow = int.Parse(arrCellCoordinates[0]);
                            intColomn = int.Parse(arrCellCoordinates[1]);

                            if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                            {
                                m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                            }
                        }
                        m_intFindClickCount++;
                    }
                    else
                    {
                        // At the end of the list, Close appears and an info message offers to
                        // continue or to close. The counter goes back to 0, so continuing starts
                        // again at hit 0.
                        m_objCloseFindButton.Visible = true;
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCH_REACH_END_OF") + " " + m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("RESULTS"), enmExceptionType.Info, m_objRM.GetString("CLICK") + " " + m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("ONCE_AGAIN_OR") + " " + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("CLOSE_TO_END_THE") + " " + m_objRM.GetString("SEARCH"));
                        m_intFindClickCount = Constants.INT_0;
                        m_objCloseFindButton.Focus();
                    }
                }
                // Clears any hover hint left in the help label.
                m_objHelpLabel.Text = "";
            }
        }

        private void WholeWordCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the same flag that the search box's context menu toggles.
            m_bWholeWordSearch = m_objWholeWordCheck.Checked;
        }
		
        private void CaseSenseCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_bCaseSenseSearch = m_objCaseSenseCheck.Checked;
        }
		
        private void ReplaceActiveButton_Click(object sender, EventArgs e)
        {
            
            // Swaps the function panel for the find panel only when the find panel is hidden. The
            // canvas and help panel then move right of the find panel.
            if (m_objFindReplacePanel.Visible == false)
            {
                m_objFunctionPanel.Visible = false;
                m_objFindReplacePanel.Visible = true;
                m_objCanvas.Left = m_objFindReplacePanel.Right;
                m_objHelpPanel.Left = m_objFindReplacePanel.Right;
                // The help panel narrows by the width difference between the two panels. With the
                // designer sizes that is 128 − 34 = 94.
                m_objHelpPanel.Width = m_objHelpPanel.Width - (m_objFindReplacePanel.Width - m_objFunctionPanel.Width);
                // The canvas width now comes from the find panel, and its height still leaves room
                // for the help panel and 4 pixels.
                m_objCanvas.Size = new Size(this.Width - m_objFindReplacePanel.Width, this.Height - m_objHelpPanel.Height - 4);
                m_objCanvas.AutoScrollMinSize = new Size(4025, 4000);
                m_objFindCombo.Focus();
            }
            // The help label is refitted on every click, even when the panel was already open.
            m_objHelpLabel.Width = m_objSearchCombo.Left - m_objHelpLabel.Left - 10;
            m_objHelpLabel.Text = "";
        }
		
        private void InfoActivateButton_Click(object sender, EventArgs e)
        {
            // The reverse of ReplaceActiveButton_Click: it shows the function panel again and
            // widens the help panel by the same difference.
            if (m_objFunctionPanel.Visible == false)
            {
                m_objFindReplacePanel.Visible = false;
                m_objFunctionPanel.Visible = true;
                m_objCanvas.Left = m_objFunctionPanel.Right;
                m_objHelpPanel.Left = m_objFunctionPanel.Right;
                m_objHelpPanel.Width = m_objHelpPanel.Width + (m_objFindReplacePanel.Width - m_objFunctionPanel.Width);
                m_objCanvas.Size = new Size(this.Width - m_objFunctionPanel.Width, this.Height - m_objHelpPanel.Height - 4);
                m_objCanvas.AutoScrollMinSize = new Size(4025, 4000);
            }
            m_objHelpLabel.Text = "";
            
        }

        /// <summary>
        /// The first click with no hits only searches and focuses this button. The renaming happens
        /// on the next click, using those hits, or on the selected shape after a single hit.
        /// </summary>
        private void ReplaceallButton_Click(object sender, EventArgs e)
        {
            m_strReplaceValue = m_objReplaceCombo.Text;
            int intRow = -1;
            int intColomn = -1;
            if (m_arrSearchResult.Count == Constants.INT_0)
            {
                // After a one-hit search, this renames the selected shape. The flag is cleared
                // only when that rename ran. If no shape is selected or its name already equals
                // the replacement, a new search runs instead.
                if (m_bSingleSearchResult && ReplaceSelectedShapeName())
                {
                    m_bSingleSearchResult = false;
                    return;
                }
                m_objCloseFindButton.Visible = false;
                m_strSearchValue = m_objFindCombo.Text;
                if (m_strSearchValue == Constants.EMPTY_STRING)
                {
                    m_objFindCombo.Focus();
                    return;
                }
                if (!m_objFindCombo.Items.Contains(m_strSearchValue))
                    m_objFindCombo.Items.Add(m_strSearchValue);
                // This first click only searches. Focus moves to this button, so pressing it again
                // runs the renaming loop below.
                Search();
                m_objReplaceallButton.Focus();
            }
            else
            {
                if (m_arrSearchResult.Count > Constants.INT_0)
                {
                    // The count is captured once before the loop, and the list is not changed
                    // until the loop ends.
                    for (int intCount = m_arrSearchResult.Count, intLoopCounter = Constants.INT_0; intLoopCounter < intCount; intLoopCounter++)
                    {
                        String strCellCoordinate = m_arrSearchResult[intLoopCounter].ToString();
                        string[] arrCellCoordinates = strCellCoordinate.Split(',');

                        if (arrCellCoordinates.Length == 2)
                        {
                            intRow = int.Parse(arrCellCoordinates[0]);
                            intColomn = int.Parse(arrCellCoordinates[1]);
                            if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                            {
                                // Blocks already named exactly as the replacement are skipped.
                                if (!m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name.Equals(m_strReplaceValue))
                                {
                                    if (m_bCaseSenseSearch == false)
                                    {
                                        // Uses the stored pattern as a regex. If Search rewrote
                                        // "Mot*" to "^Mot.*", a replacement of "Pump" turns
                                        // "Motor1" into "Pump".
                                        m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name = System.Text.RegularExpressions.Regex.Replace(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name, m_strSearchValue, m_strReplaceValue, RegexOptions.IgnoreCase);
                                    }
                                    else
                                    {
                                        m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name = System.Text.RegularExpressions.Regex.Replace(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name, m_strSearchValue, m_strReplaceValue, RegexOptions.None);
                                    }
                                    m_objCanvas.Invalidate();
                                }
                            }
                        }
                    }
                    // All hits have been handled, so the list is cleared and the find button is
                    // relabelled Find for a fresh search.
                    m_arrSearchResult.Clear();
                    m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
                    m_objHelpLabel.Text = "";
                }
            }
        }

        private void ReplaceButton_Click(object sender, EventArgs e)
        {
            int intRow = -1;
            int intColomn = -1;
            string strMethodName = "ReplaceButton_Click";
            m_strReplaceValue = m_objReplaceCombo.Text; 
            
            // Three paths: with no one-hit search pending, an empty list triggers a search and a
            // non-empty list renames one hit. With a one-hit search pending and an empty list, the
            // selected shape is renamed.
            if (m_bSingleSearchResult == false)
            {
                if (m_arrSearchResult.Count == Constants.INT_0)
                {
                    m_objCloseFindButton.Visible = false;
                    m_strSearchValue = m_objFindCombo.Text;
                    if (m_strSearchValue == Constants.EMPTY_STRING)
                    {
                        m_objFindCombo.Focus();
                        return;
                    }
                    if (!m_objFindCombo.Items.Contains(m_strSearchValue))
                        m_objFindCombo.Items.Add(m_strSearchValue);
                    // The first click only searches and then moves focus to the Replace All
                    // button.
                    Search();
                    m_objReplaceallButton.Focus();
                   
                }
                else
                {
                    if (m_arrSearchResult.Count > Constants.INT_1)
                    {
                        // Renames the currently selected shape, which ShowSearchResults or a Find
                        // step selected.
                        bool bSuccessStatus = ReplaceSelectedShapeName();
                        if (bSuccessStatus.Equals(true))
                        {
                            // The renamed shape's hit leaves the list, and the new first hit is
                            // selected for the next Replace.
                            RemoveSelectedSearchResult();
                            String strCellCoordinate = m_arrSearchResult[0].ToString();
                            string[] arrCellCoordinates = strCellCoordinate.Split(','); 
                            if (arrCellCoordinates.Length == 2)
                            {
                                intRow = int.Parse(arrCellCoordinates[0]);
                                intColomn = int.Parse(arrCellCoordinates[1]);
                                if (intRow > -1 && intColomn > -1)
                                {
                                    if (m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                                    {
                                        m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                                    }
                                }
                                else
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED") + " " + m_objRM.GetString("ENTITY") + " " + m_objRM.GetString("IS_NOT_PRESENT_IN_THE") + " " + m_objRM.GetString("CANVAS"), enmExceptionType.Info, m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("FOR_SOME_OTHER") + " " + m_objRM.GetString("ENTITY"));
                                }
                            }
                            // The find counter restarts at 0 because the list has just shrunk.
                            m_intFindClickCount = Constants.INT_0;
                            m_objReplaceButton.Focus();
                        }
                    }
                    else if (m_arrSearchResult.Count == Constants.INT_1)
                    {
                        bool bSuccessStatus = ReplaceSelectedShapeName();
                        if (bSuccessStatus.Equals(true))
                        {
                            m_arrSearchResult.Clear();
                        }
                    }
                }
            }
            else if (m_arrSearchResult.Count == Constants.INT_0)
            {
                // Renames the shape that the one-hit search selected and ends single-hit mode.
                if (ReplaceSelectedShapeName().Equals(true))
                {
                    m_arrSearchResult.Clear();
                    m_bSingleSearchResult = false;
                }
            }
        }

        private void AdvancedFindButton_Click(object sender, EventArgs e)
        {
            bool bResult = false;
            string strMethodName = "AdvancedFindButton_Click";
            int intRow = -1;
            int intColomn = -1;
            // Follows the same steps as FindCombo_KeyDown on Enter: an empty list starts a search
            // and a filled list steps to the next hit.
            if (m_arrSearchResult.Count == Constants.INT_0)
            {
                if (m_objAdvancedFindButton.Text.Equals(m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT")))
                {
                    m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
                }
                m_objCloseFindButton.Visible = false;
                m_strSearchValue = m_objFindCombo.Text;
                if (m_strSearchValue == Constants.EMPTY_STRING)
                {
                    m_objFindCombo.Focus();
                }
                else
                {
                    if (!m_objFindCombo.Items.Contains(m_strSearchValue))
                        m_objFindCombo.Items.Add(m_strSearchValue);
                    // Search returns true for any non-empty, valid input, even with no hits. The
                    // Find Next label appears only when more than one hit was found.
                    bResult = Search();
                    if (bResult)
                    {
                        if (m_arrSearchResult.Count > Constants.INT_1)
                        {
                            m_intFindClickCount++;
                            m_objAdvancedFindButton.Text = m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT");
                            m_objAdvancedFindButton.Focus();
                        }
                    }
                }
            }
            else
            {
                if (m_intFindClickCount < m_arrSearchResult.Count)
                {
                    // Selects the hit at the counter, whose first step is index 1 because hit 0
                    // was selected by the search.
                    String strCellCoordinate = m_arrSearchResult[m_intFindClickCount].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');

                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[1]);

                        if (intRow > -1 && intColomn > -1 && m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                        {
                            m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                        }
                    }
                    m_intFindClickCount++;
                }
                else
                {
                    m_objCloseFindButton.Visible = true;
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCH_REACH_END_OF") + " " + m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("RESULTS"), enmExceptionType.Info, m_objRM.GetString("CLICK") + " " + m_objRM.GetString("FIND") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("ONCE_AGAIN_OR") + " " + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("CLOSE_TO_END_THE") + " " + m_objRM.GetString("SEARCH"));
                    // Wraps the counter back to 0 after the end-of-results message, so the next
                    // click starts over at the first hit.
                    m_intFindClickCount = Constants.INT_0;
                    m_objCloseFindButton.Focus();
                }
            }
            m_objHelpLabel.Text = "";
        }

        private void CloseFindButton_Click(object sender, EventArgs e)
        {
            // Ends the current search. Clearing the list makes the next Find run a new search.
            m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
            m_objCloseFindButton.Visible = false;
            m_arrSearchResult.Clear();
            m_objHelpLabel.Text = "";
        }

        #region MouseHover DescriptionDisplay events

        private void SearchCombo_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover hints are shown only while the search box is not focused, so hovering does not
            // replace the label while the user types there.
            if (m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("TYPE_HERE_TO_SEARCH") + " " + m_objRM.GetString("FOR_A_VALUE");

        }

        private void NextLink_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                if ((m_intNextClickCount > Constants.INT_0 && m_intNextClickCount < m_arrSearchResult.Count) || (m_intNextClickCount == -1))
                {
                    m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("HERE_TO_SEE") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("RESULTS");
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("NEXT") + " " + m_objRM.GetString("RESULTS");
                }
        }

        private void PreviousLink_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                if ((m_intPreviousClickCount > Constants.INT_0 && m_intPreviousClickCount - 1 < m_arrSearchResult.Count) || (m_intPreviousClickCount == -1))
                {
                    m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("HERE_TO_SEE") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("RESULTS");
                }
                else
                {
                    m_objHelpLabel.Text = m_objRM.GetString("NO_MORE_RESULTS_TO_SHOW_CLICK") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("TO_VIEW") + " " + m_objRM.GetString("PREVIOUS") + " " + m_objRM.GetString("RESULTS");
                }

        }

        private void GoButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("THIS_TO") + " " + m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("FOR_A_VALUE");
        }

        private void ZoominButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("THIS_TO") + " " + m_objRM.GetString("ZOOM_IN");
        }

        private void ZoomoutButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK") + " " + m_objRM.GetString("THIS_TO") + " " + m_objRM.GetString("ZOOM_OUT");
        }

        private void ZoomCombo_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("SELECT_PERCENT_ZOOM");
        }

        private void HelpPanel_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the panel brings back the bare help text without any hover hint.
            m_objHelpLabel.Text = m_strHelp;
        }

        private void ReplaceActiveButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Find-panel hover hints are set only while none of the three text boxes has focus.
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_BUTTON_OPEN_FIND_AND_REPLACE_PANEL");
        }

        private void InfoActivateButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_BUTTON_TO_SEE_INFORMATION_PANEL");
        }
		
        private void FindCombo_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("ENTER_VALUE_TO_FIND");
        }
		
        private void ReplaceCombo_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("ENTER_VALUE_TO_BE_REPLACED_WITH");
        }

        private void ReplaceallButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_TO_REPLACE_ALL_FIND_RESULTS_WITH_VALUE");
        }

        private void ReplaceButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_TO_REPLACE_FIND_RESULTS_WITH_VALUE");
        }

        private void AdvancedFindButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_THIS_TO_FIND_GIVEN_VALUE");
        }

        private void CloseFindButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_objFindCombo.Focused == false && m_objReplaceCombo.Focused == false && m_objSearchCombo.Focused == false)
                m_objHelpLabel.Text = m_strHelp + m_objRM.GetString("CLICK_THIS_TO_CLOSE_CURRENT_SEARCH"); 
        }
        #endregion

		private void SetAdvanceSearchFlags(string strMenuItem,bool bChecked)
        {
            if (bChecked)
            {
                // Any text other than the localized MATCH_CASE counts as the whole-word item.
                if (strMenuItem.Equals(m_objRM.GetString("MATCH_CASE")))
                {
                    m_bCaseSenseSearch = true;
                }
                else
                {
                    m_bWholeWordSearch = true;
                }
            }
            else
            {
                if (strMenuItem.Equals(m_objRM.GetString("MATCH_CASE")))
                {
                    m_bCaseSenseSearch = false;
                }
                else
                {
                    m_bWholeWordSearch = false;
                }
            }
        }
		
        /// <summary>
        /// Scans every cell of the block matrix row by row and records "row,column" for each name
        /// that matches, then selects and reports through ShowSearchResults. Returns true whenever
        /// a non-empty value was searched, even with no hits; it returns false only for empty
        /// input or a pattern that is not a valid regex.
        /// </summary>
        private bool Search()
        {
            bool bResult = false;
            string strMethodName = "Search";
            if (m_strSearchValue != Constants.EMPTY_STRING && m_strSearchValue != Constants.NULL_STRING)
            {
                StringBuilder strbRegexPtrn = new StringBuilder(m_strSearchValue);
                // The regex rewrite happens only when whole-word search is off. In whole-word mode
                // the text stays literal for Compare's equality test.
                if (!m_bWholeWordSearch)
                {
                    // A value starting with a letter or digit is anchored to the start of the
                    // name: "ab" becomes "^ab".
                    if (Regex.IsMatch(m_strSearchValue, "^[A-Za-z0-9]"))
                    strbRegexPtrn.Insert(0, '^');
                    // "?" becomes ".?" and "*" becomes ".*", so "ab*" ends up as "^ab.*". Other
                    // regex characters pass through unchanged.
                    if (m_strSearchValue.Contains("?") || m_strSearchValue.Contains("*"))
                    {
                        if (m_strSearchValue.Contains("?"))
                        {
                            strbRegexPtrn.Replace("?", ".?");
                        }
                        if (m_strSearchValue.Contains("*"))
                        {
                            strbRegexPtrn.Replace("*", ".*");
                        }
                    }
                    // The rewritten pattern replaces the search text, and the replace methods
                    // later use it as well.
                    m_strSearchValue = strbRegexPtrn.ToString();
                    try
                    {
                        // Compiles the pattern only to test it. An invalid pattern leaves
                        // single-hit mode off, reports a warning and returns false without
                        // scanning.
                        new Regex(m_strSearchValue);
                    }
                    catch (ArgumentException)
                    {
                        m_bSingleSearchResult = false;
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Search Entity Name", enmExceptionType.Warning, "Help");
                        return false;
                    }
                }
                // A null matrix yields no hits, but ShowSearchResults still runs and reports that
                // nothing was found.
                if (m_objCanvas.m_objblockMatrix != null)
                {
                    for (int intRow = 0; intRow < (m_objCanvas.m_objblockMatrix.GetLength(0)); intRow++)
                    {
                        for (int intColomn = 0; intColomn < (m_objCanvas.m_objblockMatrix.GetLength(Constants.INT_1)); intColomn++)
                        {
                            if (m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                            {
                                bResult = false;
                                // Empty cells and names that are null count as no match.
                                if (m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name != null)
                                {
                                    bResult = Compare(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.Name);
                                }
                                if (bResult)
                                {
                                    // Appends to the list, which is why callers clear it before
                                    // each new search.
                                    m_arrSearchResult.Add(intRow + "," + intColomn);
                                }
                            }
                        }
                    }
                }
                ShowSearchResults();
                // Any searched value returns true here, with or without hits.
                bResult = true;
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Search Entity Name", enmExceptionType.Warning, "Help");
            }
            return bResult;
        }

        private bool Compare(string strValue)
        {
            bool bResult = false;
            // Outside whole-word mode, the stored regex is matched anywhere in the name unless a
            // '^' was added. "^mot" with IgnoreCase matches "Motor1".
            if (!m_bWholeWordSearch)
            {
                Match objMatch = null;
                if (!m_bCaseSenseSearch)
                {
                    objMatch = Regex.Match(strValue, m_strSearchValue, RegexOptions.IgnoreCase);
                    bResult = objMatch.Success;
                }
                else
                {
                    objMatch = Regex.Match(strValue, m_strSearchValue, RegexOptions.None);
                    bResult = objMatch.Success;
                }
            }
            else
            {
                // In whole-word mode the entire name must equal the text under the current
                // culture, so "mot" matches only a name that is exactly "mot", ignoring case
                // unless case-sensitive search is on.
                if (!m_bCaseSenseSearch)
                {
                    bResult = strValue.Equals(m_strSearchValue, StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    bResult = strValue.Equals(m_strSearchValue, StringComparison.CurrentCulture);

                }
            }
            return bResult;
        }
		
        private void ShowSearchResults()
        {
			string strMethodName = "ShowSearchResults";
            int intRow=-1;
            int intColomn=-1;
			
            // One hit is selected and then removed from the list. Two or more are kept for
            // stepping with the first one selected. None produces a not-present message.
            if (m_arrSearchResult.Count == 1)
            {
                if (m_arrSearchResult[0] != null)
                {
                    String strCellCoordinate = m_arrSearchResult[0].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');  

					if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[Constants.INT_1]);
                        // A negative coordinate reports the entity as missing instead of selecting
                        // it.
                        if (intRow > -1 && intColomn > -1)
                        {
                            if (m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                            {
                                m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED") + " " + m_objRM.GetString("ENTITY") + " " + m_objRM.GetString("IS_NOT_PRESENT_IN_THE") + " " + m_objRM.GetString("CANVAS"), enmExceptionType.Info, m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("FOR_SOME_OTHER") + " " + m_objRM.GetString("ENTITY"));
                        }
                        m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_IS_FOUND_IN_1_PLACE");
                        // Marks single-hit mode and empties the list. This is why the Next and
                        // Previous links then show the one-place message.
                        m_bSingleSearchResult = true;
                        m_arrSearchResult.Clear();
                    }
                }
            }
            else
            {
                if (m_arrSearchResult.Count > Constants.INT_1)
                {
                    String strCellCoordinate = m_arrSearchResult[0].ToString();
                    string[] arrCellCoordinates = strCellCoordinate.Split(',');

                    if (arrCellCoordinates.Length == 2)
                    {
                        intRow = int.Parse(arrCellCoordinates[0]);
                        intColomn = int.Parse(arrCellCoordinates[Constants.INT_1]);
                        // Sets up stepping: with 4 hits, next becomes 3 and previous 0, and hit 0
                        // is the current one.
                        m_intNextClickCount = m_arrSearchResult.Count - Constants.INT_1;
                        m_intPreviousClickCount = Constants.INT_0;
                        m_objHelpLabel.Text = m_objRM.GetString("SEARCHED_ENTITY_FOUND_IN") +" "+ m_arrSearchResult.Count +" "+ m_objRM.GetString("PLACES_CLICK_NEXT_TO_SEE_OTHERS");
                        if (intRow > -1 && intColomn > -1)
                        {
                            if (m_objCanvas.m_objblockMatrix[intRow, intColomn] != null)
                            {
                                m_objCanvas.SelectEntity(m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity.GetPropertyValue("Id"));
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED") + " " + m_objRM.GetString("ENTITY") + " " + m_objRM.GetString("IS_NOT_PRESENT_IN_THE") + " " + m_objRM.GetString("CANVAS"), enmExceptionType.Info, m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("FOR_SOME_OTHER") + " " + m_objRM.GetString("ENTITY"));
                        }
                    }
                    // A multi-hit search ends any pending single-hit mode.
                    m_bSingleSearchResult = false;
                }
                else
                {
                    // No hits: only the info message is shown, and the list stays empty.
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("SEARCHED") + " " + m_objRM.GetString("ENTITY") + " " + m_objRM.GetString("IS_NOT_PRESENT_IN_THE") + " " + m_objRM.GetString("CANVAS"), enmExceptionType.Info, m_objRM.GetString("SEARCH") + " " + m_objRM.GetString("FOR_SOME_OTHER") + " " + m_objRM.GetString("ENTITY"));
                }
            }
        }
		
        private bool ReplaceSelectedShapeName()
        {
            bool bSuccessStatus = false;
            string strReplacedValue = Constants.EMPTY_STRING;
            string strMethodName = "ReplaceSelectedShapeName";
            // Acts on the first selected shape only. Nothing happens, and false is returned, when
            // nothing is selected or its name already equals the replacement.
            if (m_objCanvas.m_objSelectedShapeswithclick.Count > Constants.INT_0 && !m_objCanvas.m_objSelectedShapeswithclick[0].Entity.Name.Equals(m_strReplaceValue))
            {
                if (!m_bCaseSenseSearch)
                {
                    // Applies the stored search pattern to the selected shape's name. With "^Mot"
                    // and "Pump", "Motor1" becomes "Pumpor1", because only the matched part is
                    // replaced.
                    strReplacedValue = System.Text.RegularExpressions.Regex.Replace(m_objCanvas.m_objSelectedShapeswithclick[0].Entity.Name, m_strSearchValue, m_strReplaceValue, RegexOptions.IgnoreCase);
                }
                else
                {
                    strReplacedValue = System.Text.RegularExpressions.Regex.Replace(m_objCanvas.m_objSelectedShapeswithclick[0].Entity.Name, m_strSearchValue, m_strReplaceValue, RegexOptions.None);
                }
                // The new name is accepted only when no block of the same entity type already
                // carries it. Otherwise the name stays and an info message explains why.
                if (IsReplaceable(m_objIRulesMgr.GetPropertyValue(m_objCanvas.m_objSelectedShapeswithclick[0].Entity.EntityTypeCode, "EntityType"), strReplacedValue))
                {
                    m_objCanvas.m_objSelectedShapeswithclick[0].Entity.Name = strReplacedValue;
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("COULDN'T_CHANGE_NAME") + "\n" + m_objRM.GetString("ANOTHER_BLOCK_SAME_NAME"), enmExceptionType.Info, m_objRM.GetString("CHECK_NAMES_OF_SAME_TYPE_BLOCKS"));
                }
                m_objCanvas.Invalidate();
                // Returns true once a rename was attempted, even when IsReplaceable refused it.
                // Callers then drop the hit either way.
                bSuccessStatus = true;
            }
            return bSuccessStatus;
        }

        /// <summary>
        /// Removes the hit whose block holds the entity of the first selected shape.
        /// </summary>
        private void RemoveSelectedSearchResult()
        {
            // Takes the first selected shape's entity. ReplaceButton_Click calls this only after
            // ReplaceSelectedShapeName found a selected shape.
            Entity objSelectedEntity = m_objCanvas.m_objSelectedShapeswithclick[0].Entity;
            for (int intIndex = 0; intIndex < m_arrSearchResult.Count; intIndex++)
            {
                string[] arrCellCoordinates = m_arrSearchResult[intIndex].ToString().Split(',');
                if (arrCellCoordinates.Length == 2)
                {
                    int intRow = int.Parse(arrCellCoordinates[0]);
                    int intColomn = int.Parse(arrCellCoordinates[1]);
                    // Entities are compared with ==, and only the first matching hit is removed
                    // before returning.
                    if (m_objCanvas.m_objblockMatrix[intRow, intColomn] != null && m_objCanvas.m_objblockMatrix[intRow, intColomn].Entity == objSelectedEntity)
                    {
                        m_arrSearchResult.RemoveAt(intIndex);
                        return;
                    }
                }
            }
        }

        private bool IsReplaceable(string strEntityType,string strEntityName)
        {
            // Starts as true. Empty type or name inputs are reported as warnings but still return
            // true.
            bool bSuccessStatus = true;
            string strMethodName = "IsReplaceable";
            if (strEntityType != Constants.NULL_STRING && strEntityType != Constants.EMPTY_STRING)
            {
                if (strEntityName != Constants.NULL_STRING && strEntityName != Constants.EMPTY_STRING)
                {
                    // Scans the canvas's m_objSECollection. Any entity whose rule EntityType
                    // equals the given type and whose name equals the new name makes the result
                    // false.
                    for (int iTemp = 0; iTemp < m_objCanvas.m_objSECollection.Count; iTemp++)
                    {
                        Entity ent = m_objCanvas.m_objSECollection[iTemp].Entity;
                        if (ent != null)
                        {
                            if (strEntityType.Equals(m_objIRulesMgr.GetPropertyValue(ent.EntityTypeCode, "EntityType")))
                            {
                                if (strEntityName.Equals(ent.Name))
                                {
                                    bSuccessStatus = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // An element without an entity is reported, and the scan continues
                            // with the next one.
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Entity not Found", enmExceptionType.Warning, "Check SECollection for a valid Entity");
                        }
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Entity Name", enmExceptionType.Warning, "Give a valid Entity name for checking");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Entity Type", enmExceptionType.Warning, "Give a valid Entity type for checking");
            }
            return bSuccessStatus;
        }
		#endregion

		#region IHandler Members

		public bool SubscribeEntityAdded(Entity objEntity)
		{
			bool bSubscribe=false;

			// Only the first event named EntityAdded is subscribed, and the method returns whether
			// one was found.
			for(int iCount=Constants.INT_0;iCount<objEntity.FrameworkEventCollection.Count;iCount++)
			{
				if(objEntity.FrameworkEventCollection[iCount].Name=="EntityAdded")
				{
					// Removing before adding leaves at most one copy of this handler from repeated
					// calls.
					objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityAdded_Canvas);
					objEntity.FrameworkEventCollection[iCount].TFEvent+=new TFEvent(m_objCanvas.EntityAdded_Canvas);
					bSubscribe=true;
					break;
				}
	
			}
			return bSubscribe;
		}

		public bool SubscribeEntityRemoved(Entity objEntity)
		{
			bool bSubscribe=false;

			for(int iCount=Constants.INT_0;iCount<objEntity.FrameworkEventCollection.Count;iCount++)
			{
                if (objEntity.FrameworkEventCollection[iCount].Name == "EntityRemoved")
				{
					objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityRemoved_Canvas);
					objEntity.FrameworkEventCollection[iCount].TFEvent+=new TFEvent(m_objCanvas.EntityRemoved_Canvas);
					bSubscribe=true;
					break;
				}
	
			}
			return bSubscribe;

		}

		public bool SubscribeEntityReplaced(Entity objEntity)
		{
			bool bSubscribe=false;

			for(int iCount=Constants.INT_0;iCount<objEntity.FrameworkEventCollection.Count;iCount++)
			{
                if (objEntity.FrameworkEventCollection[iCount].Name == "EntityReplaced")
				{
					objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityReplaced_Canvas);
					objEntity.FrameworkEventCollection[iCount].TFEvent+=new TFEvent(m_objCanvas.EntityReplaced_Canvas);
					bSubscribe=true;
					break;
				}
	
			}
			return bSubscribe;
		}

		public bool SubscribePropertyValueChanged(Entity objEntity)
		{
			bool bSubscribe=false;

			for(int iCount=Constants.INT_0;iCount<objEntity.FrameworkEventCollection.Count;iCount++)
			{
                if (objEntity.FrameworkEventCollection[iCount].Name == "PropertyValueChanged")
				{
					objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.PropertyValueChanged_Canvas);
					objEntity.FrameworkEventCollection[iCount].TFEvent+=new TFEvent(m_objCanvas.PropertyValueChanged_Canvas);
					bSubscribe=true;
					break;
				}
	
			}
			return bSubscribe;
		}

		public void UnSubscribeAll(Entity objEntity)
		{
			for(int iCount=Constants.INT_0;iCount<objEntity.FrameworkEventCollection.Count;iCount++)
			{
				// EntityInserted events also carry the EntityAdded_Canvas handler, so that handler
				// is removed from them as well.
				switch(objEntity.FrameworkEventCollection[iCount].Name)
				{
                    case "EntityAdded":
						objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityAdded_Canvas);
						break;
					case "EntityInserted":
						objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityAdded_Canvas);
						break;
                    case "EntityRemoved":
						objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityRemoved_Canvas);
						break;
                    case "EntityReplaced":
						objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.EntityReplaced_Canvas);
						break;
                    case "PropertyValueChanged":
						objEntity.FrameworkEventCollection[iCount].TFEvent-=new TFEvent(m_objCanvas.PropertyValueChanged_Canvas);
						break;
				}
			}
		}

		#endregion	
	
		#region IInternalSiteManager Members

		public bool ShowEntity(string strEntityGUID)
		{
			return false;
		}

		public bool HideEntity(string strEntityGUID)
		{
			return false;
		}

		public bool ShowProperty(string strPropertyName)
		{
			return false;
		}

		public bool HideProperty(string strPropertyName)
		{
			return false;
		}

		public bool BlinkEntity(string strEntityGUID,Color strBlinkColor,Color strFontColor)
		{
			return false;
		}

		public bool BlinkEntity(string strEntityGUID, Color strColor,enmBlinkType objenmBlinkType)
		{
			return false;
		}

		public bool BlinkProperty(string strEntityGUID,string strPropertyName,Color strBlinkColor,Color strFontColor)
		{
			return false;
		}

		public bool BlinkProperty(string strEntityGUID,string strPropertyName, Color strColor,enmBlinkType objenmBlinkType)
		{
			return false;
		}

		public bool BlinkProperty(string strEntityGUID, string strPropertyName, string strBlinkImage)
		{
			return false;
		}
		
		public bool StopBlinkEntity(string strEntityGUID)
		{
			return false;
		}

		public bool StopAllBlinking()
		{
			return false;
		}

		public bool StopBlinkProperty(string strEntityGUID,string strPropertyName)
		{
			return false;
		}

		public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
		{
			return false;
		}

		public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
		{
			return false;
		}


		public bool SetEntityFontStyle(string strEntityGUID, string strFontName)
		{
			return false;
		}

		public bool SetPropertyBackColor(string strEntityGUID, string strPropertyName, string strBackColor)
		{
			return false;
		}

		public bool SetPropertyForeColor(string strEntityGUID, string strPropertyName, string strForeColor)
		{
			return false;
		}
		#endregion

		#region IView Members

		public void RefreshView()
		{
			// Reloads the features, then reapplies the same three help panel height rules that
			// InitializeAll uses.
			LoadFeatures();
			if (!m_bAllowHelp && !m_bAllowSearch && !m_bAllowZoom)
			{
				m_objHelpPanel.Height = Constants.INT_0;
			}
			else 
			{
				if (m_bAllowZoom && !m_bAllowHelp && !m_bAllowSearch)
				{
					m_objHelpPanel.Height = m_objZoomCombo.Height + Constants.INT_8;
					m_objZoomCombo.Top = Constants.INT_4;
					m_objZoominButton.Top = m_objZoomCombo.Top;
					m_objZoomoutButton.Top = m_objZoomCombo.Top;
					m_objZoomCombo.Left = m_objPreviousLink.Left;
					m_objZoomoutButton.Left = m_objZoomCombo.Left - (m_objZoomoutButton.Width + Constants.INT_3);
					m_objZoominButton.Left = m_objZoomoutButton.Left - (m_objZoominButton.Width + Constants.INT_1);
				}
				else
				{
					m_objHelpPanel.Height = m_objSearchCombo.Height + m_objZoomCombo.Height + Constants.INT_25;
				}
			}
		}

		public int GetEntityCount()
		{
			return Constants.INT_0;
		}

		void IView.Show()
		{
			// This explicit implementation routes IView.Show to the control's own Show.
			this.Show();
		}
		#endregion

		#region IView Members


		public void DisableContextMenu()
		{

		}

		public void EnableContextMenu()
		{
		}

		public EntityEventArgs GetContext()
		{
			// Returns the event context the canvas currently holds.
			return m_objCanvas.CurrentContext;
		}
		#endregion

		#region IView Members


		public void SelectAll()
		{
			// Selection of every block is left to the canvas.
			m_objCanvas.SelectAllFunction();
		}

		public void Rename(Entity objEntity)
		{
		}

		public void Find(string strValue)
		{
		}

		public void Replace(string strOldValue, string strNewValue)
		{
		}

		/// <summary>
		/// Zooms in by 20 percent while the zoom level is below 200 percent
		/// </summary>
		public void ZoomIn()
		{
			// Steps up by 0.2 while the level is below 2, for example from 1 to 1.2. The zoom box
			// catches up on the next paint of the editor.
			if(m_objCanvas.Fzoomlevel<2)
				m_objCanvas.Fzoomlevel+=(float)(0.2);
			m_objCanvas.Invalidate();
		}

		/// <summary>
		/// Zooms out by 20 percent while the zoom level is above 40 percent
		/// </summary>
		public void ZoomOut()
		{
			// Steps down by 0.2 while the level is above 0.4, for example from 1 to 0.8.
			if(m_objCanvas.Fzoomlevel>0.4)
				m_objCanvas.Fzoomlevel-=(float)(0.2);
			m_objCanvas.Invalidate();

		}

		/// <summary>
		/// Added Function to Zoom in and out between 40-200%
		/// </summary>
		/// <param name="iZoomFactor">Zoom level in percent</param>
		public void Zoom(int iZoomFactor)
		{
			// A value of 150 sets the level to 1.5. Values outside 40 to 200 are ignored, but the
			// canvas is still repainted.
			if(iZoomFactor>=40 && iZoomFactor<=200)
				m_objCanvas.Fzoomlevel=iZoomFactor/100f;
			m_objCanvas.Invalidate();
		}

		#endregion

		#region IGraphicalEditor Members


		public Entity GetParentEntity()
		{
			return m_objProgramEntity				;
		}


		/// <summary>
		/// Edit Find / Replace (from the main frame) open the find/replace panel when the editor
		/// rule allows search.
		/// </summary>
		public void EventHandler(object sender, EntityEventArgs args)
		{
			// Null arguments and other event codes are ignored. The panel opens only when the
			// search feature is on.
			if (args != null && m_bAllowSearch && (args.EventCode == Constants.MENU_CODE_FIND || args.EventCode == Constants.MENU_CODE_REPLACE))
			{
				ReplaceActiveButton_Click(this, EventArgs.Empty);
			}
		}

		public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
		{
			// Context menu handling is left entirely to the canvas.
			m_objCanvas.ContextMenuItem( Sender,objMenuDetails );
		}

		public void SimulationCompleted()
		{
			m_objCanvas.SimulationCompleted();
			// Restores the four canvas flags that SimulationStarted saved, so it relies on that
			// call having run first.
			m_objCanvas.m_bSimulationPropStarted=false;
			m_objCanvas.m_objFeatures.m_bAllowCanvasFreeze=m_ObjEditorState.m_AllowCanvasFreeze;
			m_objCanvas.m_objFeatures.m_bAllowCanvasEdit=m_ObjEditorState.m_bAllowCanvasEdit;
			m_objCanvas.m_objFeatures.m_bAllowDragDrop=m_ObjEditorState.m_bAllowDragDrop;
			m_objCanvas.m_objFeatures.m_bAllowNewConnections=m_ObjEditorState.m_bAllowNewConnection;
					}

		public void SimulationStarted()
		{
			// Acts only when the canvas has flagged a start. It clears that flag, so a second call
			// does nothing until the canvas sets it again.
			if(m_objCanvas.m_SimulationStarted)
			{
				m_objCanvas.m_SimulationStarted=false;
				m_objCanvas.m_bSimulationPropStarted=true;
				// Saves the current editing flags before overriding them, so SimulationCompleted
				// can put them back.
				m_ObjEditorState.m_AllowCanvasFreeze=m_objCanvas.m_objFeatures.m_bAllowCanvasFreeze;
				m_ObjEditorState.m_bAllowCanvasEdit=m_objCanvas.m_objFeatures.m_bAllowCanvasEdit;
				m_ObjEditorState.m_bAllowDragDrop=m_objCanvas.m_objFeatures.m_bAllowDragDrop;
				m_ObjEditorState.m_bAllowNewConnection=m_objCanvas.m_objFeatures.m_bAllowNewConnections;
				// During a simulation the canvas is frozen: no editing, no drag and drop and no
				// new connections.
				m_objCanvas.m_objFeatures.m_bAllowCanvasFreeze=true;
				m_objCanvas.m_objFeatures.m_bAllowCanvasEdit=false;
				m_objCanvas.m_objFeatures.m_bAllowDragDrop=false;
				m_objCanvas.m_objFeatures.m_bAllowNewConnections=false;

			}
		}

		public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
		{
		}

		public Bitmap GetBitMap()
		{
			m_objCanvas.GetBitmap();
			return m_objCanvas.GetBitmap();
		}

		public string GetCurrentEvent()
		{
			return m_strLastEvent;
		}


		public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
		{
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Holds the search box, Go button, links, help label and zoom controls, which
		/// InitializeComponent adds to it.
		/// </summary>
		private Panel m_objHelpPanel;
		private Button m_objGoButton;
		private Label m_objPipeLabel;
		private LinkLabel m_objNextLink;
		private LinkLabel m_objPreviousLink;
		private Label m_objHelpLabel;
		private ComboBox m_objSearchCombo;
		/// <summary>
		/// Hidden by default. ReplaceActiveButton_Click shows it in place of the function panel.
		/// </summary>
		private Panel m_objFindReplacePanel;
		private Button m_objCloseFindButton;
		private GroupBox m_objFindOptionsGroup;
		private CheckBox m_objWholeWordCheck;
		private CheckBox m_objCaseSenseCheck;
		private Button m_objReplaceallButton;
		private Button m_objAdvancedFindButton;
		private Button m_objReplaceButton;
		private ComboBox m_objReplaceCombo;
		private Label m_objReplaceLabel;
		private Label m_objFindLabel;
		private ComboBox m_objFindCombo;
		private Label m_objFindReplaceLabel;
		private Button m_objInfoActivateButton;
		/// <summary>
		/// Holds only the button that opens the find and replace panel. It collapses to zero width
		/// when search is off.
		/// </summary>
		private Panel m_objFunctionPanel;
		private Button m_objReplaceActiveButton;
		/// <summary>
		/// A drop-down list of zoom percentages whose item text is parsed as an integer by the zoom
		/// handlers.
		/// </summary>
		private ComboBox m_objZoomCombo;
		private Button m_objZoomoutButton;
		private Button m_objZoominButton;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container's components before the base control disposes
			// itself.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the child controls of the editor
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphicalEditor));
			m_objHelpPanel = new Panel();
			m_objZoomCombo = new ComboBox();
			m_objZoomoutButton = new Button();
			m_objZoominButton = new Button();
			m_objGoButton = new Button();
			m_objPipeLabel = new Label();
			m_objNextLink = new LinkLabel();
			m_objPreviousLink = new LinkLabel();
			m_objHelpLabel = new Label();
			m_objSearchCombo = new ComboBox();
			m_objFindReplacePanel = new Panel();
			m_objCloseFindButton = new Button();
			m_objFindOptionsGroup = new GroupBox();
			m_objWholeWordCheck = new CheckBox();
			m_objCaseSenseCheck = new CheckBox();
			m_objReplaceallButton = new Button();
			m_objAdvancedFindButton = new Button();
			m_objReplaceButton = new Button();
			m_objReplaceCombo = new ComboBox();
			m_objReplaceLabel = new Label();
			m_objFindLabel = new Label();
			m_objFindCombo = new ComboBox();
			m_objFindReplaceLabel = new Label();
			m_objInfoActivateButton = new Button();
			m_objFunctionPanel = new Panel();
			m_objReplaceActiveButton = new Button();
			m_objHelpPanel.SuspendLayout();
			m_objFindReplacePanel.SuspendLayout();
			m_objFindOptionsGroup.SuspendLayout();
			m_objFunctionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_objHelpPanel
			// 
			m_objHelpPanel.BackgroundImage = (Image)resources.GetObject("m_objHelpPanel.BackgroundImage");
			m_objHelpPanel.BackgroundImageLayout = ImageLayout.Stretch;
			m_objHelpPanel.Controls.Add(m_objZoomCombo);
			m_objHelpPanel.Controls.Add(m_objZoomoutButton);
			m_objHelpPanel.Controls.Add(m_objZoominButton);
			m_objHelpPanel.Controls.Add(m_objGoButton);
			m_objHelpPanel.Controls.Add(m_objPipeLabel);
			m_objHelpPanel.Controls.Add(m_objNextLink);
			m_objHelpPanel.Controls.Add(m_objPreviousLink);
			m_objHelpPanel.Controls.Add(m_objHelpLabel);
			m_objHelpPanel.Controls.Add(m_objSearchCombo);
			m_objHelpPanel.Location = new Point(100, 0);
			m_objHelpPanel.Name = "m_objHelpPanel";
			m_objHelpPanel.Size = new Size(246, 49);
			m_objHelpPanel.TabIndex = 4;
			// 
			// m_objZoomCombo
			// 
			m_objZoomCombo.FlatStyle = FlatStyle.Popup;
			m_objZoomCombo.FormattingEnabled = true;
			m_objZoomCombo.Location = new Point(115, 27);
			m_objZoomCombo.Name = "m_objZoomCombo";
			m_objZoomCombo.Size = new Size(42, 21);
			m_objZoomCombo.TabIndex = 8;
			m_objZoomCombo.Text = "100";
			// 
			// m_objZoomoutButton
			// 
			m_objZoomoutButton.BackgroundImage = (Image)resources.GetObject("m_objZoomoutButton.BackgroundImage");
			m_objZoomoutButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_objZoomoutButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_objZoomoutButton.Location = new Point(91, 29);
			m_objZoomoutButton.Name = "m_objZoomoutButton";
			m_objZoomoutButton.Size = new Size(21, 19);
			m_objZoomoutButton.TabIndex = 7;
			m_objZoomoutButton.UseVisualStyleBackColor = true;
			// 
			// m_objZoominButton
			// 
			m_objZoominButton.BackgroundImage = (Image)resources.GetObject("m_objZoominButton.BackgroundImage");
			m_objZoominButton.BackgroundImageLayout = ImageLayout.Stretch;
			m_objZoominButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_objZoominButton.Location = new Point(64, 30);
			m_objZoominButton.Name = "m_objZoominButton";
			m_objZoominButton.Size = new Size(21, 19);
			m_objZoominButton.TabIndex = 6;
			m_objZoominButton.UseVisualStyleBackColor = true;
			// 
			// m_objGoButton
			// 
			m_objGoButton.Anchor = AnchorStyles.Right;
			m_objGoButton.Location = new Point(213, 10);
			m_objGoButton.Name = "m_objGoButton";
			m_objGoButton.Size = new Size(30, 21);
			m_objGoButton.TabIndex = 3;
			m_objGoButton.Text = m_objRM.GetString("GO");
			m_objGoButton.UseVisualStyleBackColor = true;
			// 
			// m_objPipeLabel
			// 
			m_objPipeLabel.Anchor = AnchorStyles.Right;
			m_objPipeLabel.AutoSize = true;
			m_objPipeLabel.BackColor = Color.Transparent;
			m_objPipeLabel.ForeColor = Color.Navy;
			m_objPipeLabel.Location = new Point(204, 34);
			m_objPipeLabel.Name = "m_objPipeLabel";
			m_objPipeLabel.Size = new Size(9, 13);
			m_objPipeLabel.TabIndex = 3;
			m_objPipeLabel.Text = "|";
			// 
			// m_objNextLink
			// 
			m_objNextLink.Anchor = AnchorStyles.Right;
			m_objNextLink.AutoSize = true;
			m_objNextLink.BackColor = Color.Transparent;
			m_objNextLink.LinkColor = Color.Navy;
			m_objNextLink.Location = new Point(214, 34);
			m_objNextLink.Name = "m_objNextLink";
			m_objNextLink.Size = new Size(29, 13);
			m_objNextLink.TabIndex = 5;
			m_objNextLink.TabStop = true;
			m_objNextLink.Text = m_objRM.GetString("NEXT");
			// 
			// m_objPreviousLink
			// 
			m_objPreviousLink.Anchor = AnchorStyles.Right;
			m_objPreviousLink.AutoSize = true;
			m_objPreviousLink.BackColor = Color.Transparent;
			m_objPreviousLink.LinkColor = Color.Navy;
			m_objPreviousLink.Location = new Point(153, 34);
			m_objPreviousLink.Name = "m_objPreviousLink";
			m_objPreviousLink.Size = new Size(48, 13);
			m_objPreviousLink.TabIndex = 4;
			m_objPreviousLink.TabStop = true;
			m_objPreviousLink.Text = m_objRM.GetString("PREVIOUS");
			// 
			// m_objHelpLabel
			// 
			m_objHelpLabel.AutoSize = true;
			m_objHelpLabel.BackColor = Color.Transparent;
			m_objHelpLabel.Font = new Font("Times New Roman", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			m_objHelpLabel.Location = new Point(3, 6);
			m_objHelpLabel.Name = "m_objHelpLabel";
			m_objHelpLabel.Size = new Size(36, 15);
			m_objHelpLabel.TabIndex = 1;
			m_objHelpLabel.Text = "Enter";
			m_objHelpLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// m_objSearchCombo
			// 
			m_objSearchCombo.AutoCompleteMode = AutoCompleteMode.Suggest;
			m_objSearchCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
			m_objSearchCombo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
			m_objSearchCombo.FormattingEnabled = true;
			m_objSearchCombo.Location = new Point(88, 10);
			m_objSearchCombo.Name = "m_objSearchCombo";
			m_objSearchCombo.Size = new Size(125, 21);
			m_objSearchCombo.TabIndex = 2;
			m_objSearchCombo.Text = m_objRM.GetString("TYPE_HERE_TO_SEARCH");
			// 
			// m_objFindReplacePanel
			// 
			m_objFindReplacePanel.AutoSize = true;
			m_objFindReplacePanel.BackgroundImage = (Image)resources.GetObject("m_objFindReplacePanel.BackgroundImage");
			m_objFindReplacePanel.BackgroundImageLayout = ImageLayout.Stretch;
			m_objFindReplacePanel.Controls.Add(m_objCloseFindButton);
			m_objFindReplacePanel.Controls.Add(m_objFindOptionsGroup);
			m_objFindReplacePanel.Controls.Add(m_objReplaceallButton);
			m_objFindReplacePanel.Controls.Add(m_objAdvancedFindButton);
			m_objFindReplacePanel.Controls.Add(m_objReplaceButton);
			m_objFindReplacePanel.Controls.Add(m_objReplaceCombo);
			m_objFindReplacePanel.Controls.Add(m_objReplaceLabel);
			m_objFindReplacePanel.Controls.Add(m_objFindLabel);
			m_objFindReplacePanel.Controls.Add(m_objFindCombo);
			m_objFindReplacePanel.Controls.Add(m_objFindReplaceLabel);
			m_objFindReplacePanel.Controls.Add(m_objInfoActivateButton);
			m_objFindReplacePanel.Location = new Point(3, 3);
			m_objFindReplacePanel.Name = "m_objFindReplacePanel";
			m_objFindReplacePanel.Size = new Size(128, 341);
			m_objFindReplacePanel.TabIndex = 5;
			m_objFindReplacePanel.Visible = false;
			// 
			// m_objCloseFindButton
			// 
			m_objCloseFindButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_objCloseFindButton.AutoSize = true;
			m_objCloseFindButton.Location = new Point(6, 283);
			m_objCloseFindButton.Name = "m_objCloseFindButton";
			m_objCloseFindButton.Size = new Size(43, 23);
			m_objCloseFindButton.TabIndex = 4;
			m_objCloseFindButton.Text = m_objRM.GetString("CLOSE");
			m_objCloseFindButton.UseVisualStyleBackColor = true;
			m_objCloseFindButton.Visible = false;
			// 
			// m_objFindOptionsGroup
			// 
			m_objFindOptionsGroup.BackColor = Color.Transparent;
			m_objFindOptionsGroup.Controls.Add(m_objWholeWordCheck);
			m_objFindOptionsGroup.Controls.Add(m_objCaseSenseCheck);
			m_objFindOptionsGroup.Location = new Point(6, 128);
			m_objFindOptionsGroup.Name = "m_objFindOptionsGroup";
			m_objFindOptionsGroup.Size = new Size(129, 61);
			m_objFindOptionsGroup.TabIndex = 4;
			m_objFindOptionsGroup.TabStop = false;
			m_objFindOptionsGroup.Text = m_objRM.GetString("FIND_OPTIONS");
			// 
			// m_objWholeWordCheck
			// 
			m_objWholeWordCheck.AutoSize = true;
			m_objWholeWordCheck.BackColor = Color.Transparent;
			m_objWholeWordCheck.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
			m_objWholeWordCheck.Location = new Point(6, 42);
			m_objWholeWordCheck.Name = "m_objWholeWordCheck";
			m_objWholeWordCheck.Size = new Size(117, 17);
			m_objWholeWordCheck.TabIndex = 5;
			m_objWholeWordCheck.Text = m_objRM.GetString("MATCH_WHOLE_WORD");
			m_objWholeWordCheck.UseVisualStyleBackColor = false;
			// 
			// m_objCaseSenseCheck
			// 
			m_objCaseSenseCheck.AutoSize = true;
			m_objCaseSenseCheck.BackColor = Color.Transparent;
			m_objCaseSenseCheck.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
			m_objCaseSenseCheck.Location = new Point(6, 19);
			m_objCaseSenseCheck.Name = "m_objCaseSenseCheck";
			m_objCaseSenseCheck.Size = new Size(82, 17);
			m_objCaseSenseCheck.TabIndex = 4;
			m_objCaseSenseCheck.Text = m_objRM.GetString("MATCH_CASE");
			m_objCaseSenseCheck.UseVisualStyleBackColor = false;
			// 
			// m_objReplaceallButton
			// 
			m_objReplaceallButton.Location = new Point(6, 253);
			m_objReplaceallButton.Name = "m_objReplaceallButton";
			m_objReplaceallButton.Size = new Size(74, 23);
			m_objReplaceallButton.TabIndex = 4;
			m_objReplaceallButton.Text = m_objRM.GetString("REPLACE_ALL");
			m_objReplaceallButton.UseVisualStyleBackColor = true;
			// 
			// m_objAdvancedFindButton
			// 
			m_objAdvancedFindButton.AutoSize = true;
			m_objAdvancedFindButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			m_objAdvancedFindButton.Location = new Point(6, 195);
			m_objAdvancedFindButton.Name = "m_objAdvancedFindButton";
			m_objAdvancedFindButton.Size = new Size(37, 23);
			m_objAdvancedFindButton.TabIndex = 3;
			m_objAdvancedFindButton.Text = m_objRM.GetString("FIND");
			m_objAdvancedFindButton.UseVisualStyleBackColor = true;
			// 
			// m_objReplaceButton
			// 
			m_objReplaceButton.Location = new Point(6, 224);
			m_objReplaceButton.Name = "m_objReplaceButton";
			m_objReplaceButton.Size = new Size(56, 23);
			m_objReplaceButton.TabIndex = 3;
			m_objReplaceButton.Text = m_objRM.GetString("REPLACE");
			m_objReplaceButton.UseVisualStyleBackColor = true;
			// 
			// m_objReplaceCombo
			// 
			m_objReplaceCombo.AutoCompleteMode = AutoCompleteMode.Suggest;
			m_objReplaceCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
			m_objReplaceCombo.FormattingEnabled = true;
			m_objReplaceCombo.Location = new Point(4, 101);
			m_objReplaceCombo.Name = "m_objReplaceCombo";
			m_objReplaceCombo.Size = new Size(87, 21);
			m_objReplaceCombo.TabIndex = 3;
			// 
			// m_objReplaceLabel
			// 
			m_objReplaceLabel.AutoSize = true;
			m_objReplaceLabel.BackColor = Color.Transparent;
			m_objReplaceLabel.Location = new Point(1, 85);
			m_objReplaceLabel.Name = "m_objReplaceLabel";
			m_objReplaceLabel.Size = new Size(69, 13);
			m_objReplaceLabel.TabIndex = 3;
			m_objReplaceLabel.Text = m_objRM.GetString("REPLACE") + " " + m_objRM.GetString("WITH");
			// 
			// m_objFindLabel
			// 
			m_objFindLabel.AutoSize = true;
			m_objFindLabel.BackColor = Color.Transparent;
			m_objFindLabel.Location = new Point(1, 45);
			m_objFindLabel.Name = "m_objFindLabel";
			m_objFindLabel.Size = new Size(56, 13);
			m_objFindLabel.TabIndex = 3;
			m_objFindLabel.Text = m_objRM.GetString("FIND") + " " + m_objRM.GetString("WHAT");
			// 
			// m_objFindCombo
			// 
			m_objFindCombo.AutoCompleteMode = AutoCompleteMode.Suggest;
			m_objFindCombo.AutoCompleteSource = AutoCompleteSource.ListItems;
			m_objFindCombo.FormattingEnabled = true;
			m_objFindCombo.Location = new Point(4, 61);
			m_objFindCombo.Name = "m_objFindCombo";
			m_objFindCombo.Size = new Size(87, 21);
			m_objFindCombo.TabIndex = 3;
			// 
			// m_objFindReplaceLabel
			// 
			m_objFindReplaceLabel.AutoSize = true;
			m_objFindReplaceLabel.BackColor = Color.Transparent;
			m_objFindReplaceLabel.Location = new Point(3, 26);
			m_objFindReplaceLabel.Name = "m_objFindReplaceLabel";
			m_objFindReplaceLabel.Size = new Size(91, 13);
			m_objFindReplaceLabel.TabIndex = 4;
			m_objFindReplaceLabel.Text = m_objRM.GetString("FIND") + " " + m_objRM.GetString("AND") + " " + m_objRM.GetString("REPLACE");
			// 
			// m_objInfoActivateButton
			// 
			m_objInfoActivateButton.BackColor = Color.Transparent;
			m_objInfoActivateButton.BackgroundImage = (Image)resources.GetObject("m_objInfoActivateButton.BackgroundImage");
			m_objInfoActivateButton.BackgroundImageLayout = ImageLayout.Center;
			m_objInfoActivateButton.FlatAppearance.BorderColor = Color.White;
			m_objInfoActivateButton.FlatAppearance.BorderSize = 0;
			m_objInfoActivateButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(128, 128, 255);
			m_objInfoActivateButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(192, 192, 255);
			m_objInfoActivateButton.Location = new Point(89, 3);
			m_objInfoActivateButton.Name = "m_objInfoActivateButton";
			m_objInfoActivateButton.Size = new Size(20, 21);
			m_objInfoActivateButton.TabIndex = 3;
			m_objInfoActivateButton.UseVisualStyleBackColor = false;
			// 
			// m_objFunctionPanel
			// 
			m_objFunctionPanel.BackgroundImage = (Image)resources.GetObject("m_objFunctionPanel.BackgroundImage");
			m_objFunctionPanel.BackgroundImageLayout = ImageLayout.Stretch;
			m_objFunctionPanel.Controls.Add(m_objReplaceActiveButton);
			m_objFunctionPanel.Location = new Point(151, 64);
			m_objFunctionPanel.Name = "m_objFunctionPanel";
			m_objFunctionPanel.Size = new Size(34, 341);
			m_objFunctionPanel.TabIndex = 6;
			// 
			// m_objReplaceActiveButton
			// 
			m_objReplaceActiveButton.BackColor = Color.Transparent;
			m_objReplaceActiveButton.BackgroundImage = (Image)resources.GetObject("m_objReplaceActiveButton.BackgroundImage");
			m_objReplaceActiveButton.BackgroundImageLayout = ImageLayout.Center;
			m_objReplaceActiveButton.Location = new Point(7, 14);
			m_objReplaceActiveButton.Name = "m_objReplaceActiveButton";
			m_objReplaceActiveButton.Size = new Size(24, 23);
			m_objReplaceActiveButton.TabIndex = 3;
			m_objReplaceActiveButton.UseVisualStyleBackColor = false;
			// 
			// GraphicalEditor
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(m_objFunctionPanel);
			this.Controls.Add(m_objFindReplacePanel);
			this.Controls.Add(m_objHelpPanel);
			this.Name = "GraphicalEditor";
			this.Size = new Size(366, 351);
			m_objHelpPanel.ResumeLayout(false);
			m_objHelpPanel.PerformLayout();
			m_objFindReplacePanel.ResumeLayout(false);
			m_objFindReplacePanel.PerformLayout();
			m_objFindOptionsGroup.ResumeLayout(false);
			m_objFindOptionsGroup.PerformLayout();
			m_objFunctionPanel.ResumeLayout(false);
			this.Dock = DockStyle.Fill;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
