using System;

using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ToolFramework;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Configuration;

namespace ToolFramework
{
    public partial class TrendDisplay : UserControl, ITrendDisplay
    {
        #region Private Attributes

        /// <summary>
        /// member        : m_strFileName
        /// datatype      : string
        /// description   : to store the source file name
        /// </summary>

        private string m_strFileName = "TrendDisplay.cs";

        /// <summary>
        /// member        : m_objIExceptionMgr
        /// datatype      : IExceptionMgr
        /// description   : to get an instance of IExceptionMgr
        /// </summary>

        private IExceptionMgr m_objIExceptionMgr = null;

        /// <summary>
        /// member        : m_objIToolInfra
        /// datatype      : IToolInfrastructure
        /// description   : to hold Tool Infrastructure
        /// </summary>

        private IToolInfrastructure m_objIToolInfra = null;

        /// <summary>
        /// member        : m_ImagePath
        /// datatype      : string
        /// description   : to hold the image path
        /// </summary>

        private string m_ImagePath = string.Empty;

        /// <summary>
        /// member        : m_objRM
        /// datatype      : ResourceManager
        /// description   : to hold resource files.
        /// </summary>

        public System.Resources.ResourceManager m_objRM;

        /// <summary>
        /// member        : m_objCultureInfo
        /// datatype      : CultureInfo
        /// description   : holds the cultureinfo
        /// </summary>

        private System.Globalization.CultureInfo m_objCultureInfo;

        /// <summary>
        /// member        : m_GridColor
        /// datatype      : Color
        /// description   : to hold the Grid Color
        /// </summary>

        private Color m_GridColor;

        /// <summary>
        /// member        : m_nGridSize
        /// datatype      : ushort
        /// description   : to hold the Grid Size
        /// </summary>

        private ushort m_nGridSize;

        /// <summary>
        /// member        : m_bShowGrid
        /// datatype      : bool
        /// description   : to hold the Value to show the Grid
        /// </summary>

        private bool m_bShowGrid;

        /// <summary>
        /// member        : m_strTrendTitle
        /// datatype      : string
        /// description   : to hold the Title name of Trend
        /// </summary>

        private string m_strTrendTitle;

        /// <summary>
        /// member        : m_strXAxisLabel
        /// datatype      : string
        /// description   : to hold the Caption of X-Axis
        /// </summary>

        private string m_strXAxisLabel;

        /// <summary>
        /// member        : m_strYAxisLabel
        /// datatype      : string
        /// description   : to hold the Caption of Y-Axis
        /// </summary>       

        private string m_strYAxisLabel;

        /// <summary>
        /// member        : m_bShowLabels
        /// datatype      : bool
        /// description   : to hold the Value to show the Labels in Trend
        /// </summary>

        private bool m_bShowLabels;

        /// <summary>
        /// member        : m_objXAxisMaxValue
        /// datatype      : object
        /// description   : to display the Max Value
        /// </summary>

        private object m_objXAxisMaxValue;

        /// <summary>
        /// member        : m_objYAxisMaxValue
        /// datatype      : object
        /// description   : to display the Max Value
        /// </summary>

        private object m_objYAxisMaxValue;

        /// <summary>
        /// member        : m_objXAxisMinValue
        /// datatype      : object
        /// description   : to display the Min Value
        /// </summary>

        private object m_objXAxisMinValue;

        /// <summary>
        /// member        : m_objYAxisMinValue
        /// datatype      : object
        /// description   : to display the Min Value
        /// </summary>

        private object m_objYAxisMinValue;

        /// <summary>
        /// member        : m_fXValInterval
        /// datatype      : float
        /// description   : to hold the Value To X Axis Interval
        /// </summary>       

        private float m_fXValInterval;

        /// <summary>
        /// member        : m_fYValInterval
        /// datatype      : float
        /// description   : to hold the Value To Y Axis Interval
        /// </summary>

        private float m_fYValInterval;

        /// <summary>
        /// member        : m_fXPixelInterval
        /// datatype      : float
        /// description   : to hold the X Axis Interval
        /// </summary>       

        private float m_fXPixelInterval;

        /// <summary>
        /// member        : m_fYPixelInterval
        /// datatype      : float
        /// description   : to hold the Y Axis Interval
        /// </summary>

        private float m_fYPixelInterval;

        /// <summary>
        /// member        : m_bShowXAxis
        /// datatype      : bool
        /// description   : to hold the Value to show the X-Axis in Trend
        /// </summary>

        private bool m_bShowXAxis;

        /// <summary>
        /// member        : m_bShowYAxis
        /// datatype      : bool
        /// description   : to hold the Value to show the Y-Axis in Trend
        /// </summary>

        private bool m_bShowYAxis;

        /// <summary>
        /// member        : m_fXOffset
        /// datatype      : float
        /// description   : to hold the Value To X Offset 
        /// </summary>       

        private float m_fXOffset;

        /// <summary>
        /// member        : m_fYOffset
        /// datatype      : float
        /// description   : to hold the Value To Y Offset 
        /// </summary>

        private float m_fYOffset;

        /// <summary>
        /// member        : m_nXNoOfIntervals
        /// datatype      : int
        /// description   : to hold the Number Of X Axis Intervals
        /// </summary>       

        private int m_nXNoOfIntervals;

        /// <summary>
        /// member        : m_nYNoOfIntervals
        /// datatype      : int
        /// description   : to hold the Number Of Y Axis Intervals
        /// </summary>

        private int m_nYNoOfIntervals;

        /// <summary>
        /// member        : m_XTrendCategory
        /// datatype      : TrendCategory
        /// description   : to hold the value of TrendCategory of X-Axis
        /// </summary>

        private enmTrendCategory m_XTrendCategory;

        /// <summary>
        /// member        : m_YTrendCategory
        /// datatype      : TrendCategory
        /// description   : to hold the value of TrendCategory of Y-Axis
        /// </summary>

        private enmTrendCategory m_YTrendCategory; 

        /// <summary>
        /// member        : m_fDistanceLeft
        /// datatype      : float
        /// description   : to hold the DistanceLeft
        /// </summary>

        private float m_fDistanceLeft;

        /// <summary>
        /// member        : m_htTrendItems
        /// datatype      : HashTable
        /// description   : to hold the HashTable of TrendItem
        /// </summary>
        private Hashtable m_htTrendItems = new Hashtable();

        /// <summary>
        /// member        : m_nHeight
        /// datatype      : int
        /// description   : to hold the Height of the Control
        /// </summary>
        private int m_nHeight;

        /// <summary>
        /// member        : m_nGraphSizePercent
        /// datatype      : int
        /// description   : to hold the GraphSize Percentage
        /// </summary>
        private int m_nGraphSizePercent;      

        /// <summary>
        /// member        : m_lstTrendInfo
        /// datatype      : List&lt;TrendInfo&gt;
        /// description   : to hold the List of TrendInfo
        /// </summary>

        private List<TrendInfo> m_lstTrendInfo;

        /// <summary>
        /// member        : m_dtTabularDispaly
        /// datatype      : DataTable
        /// description   : to hold the DataTable
        /// </summary>

        private DataTable m_dtTabularDispaly;

        /// <summary>
        /// member        : m_dgView
        /// datatype      : DataGridView
        /// description   : to hold the DataGridView
        /// </summary>
        public DataGridView m_dgView;

        /// <summary>
        /// member        : m_strZoomDirection
        /// datatype      : string
        /// description   : to Zoom Direction 
        /// </summary>
        private string m_strZoomDirection;

        /// <summary>
        /// member        : m_nXMouseDown
        /// datatype      : int
        /// description   : to hold the val of X Value of Mouse for Mouse Down
        /// </summary>
        private int m_nXMouseDown = 0;

        /// <summary>
        /// member        : m_nXMouseUp
        /// datatype      : int
        /// description   : to hold the val of X Value of Mouse for Mouse Up
        /// </summary>
        private int m_nXMouseUp = 0;

        /// <summary>
        /// member        : m_bDefaultCategory
        /// datatype      : bool
        /// description   : to hold the DefaultCategory
        /// </summary>
        private bool m_bDefaultCategory = false;

        /// <summary>
        /// member        : m_bSetDefaults
        /// datatype      : bool
        /// description   : to hold the SetDefaults
        /// </summary>
        private bool m_bSetDefaults = false;

        /// <summary>
        /// member        : m_nZoomFactor
        /// datatype      : int
        /// description   : to hold the Zoom Factor For Datetime
        /// </summary>
        private int m_nZoomFactor = 0;

        /// <summary>
        /// member        : m_bShowTable
        /// datatype      : bool
        /// description   : to check whether to Show Table or not
        /// </summary>
        private bool m_bShowTable;


        /// <summary>
        /// member        : m_objXInitMax
        /// datatype      : object
        /// description   : to store XaxisMax for Store state
        /// </summary>
        private object m_objXInitMax;

        /// <summary>
        /// member        : m_objXInitMin
        /// datatype      : object
        /// description   : to store XaxisMin for Store state
        /// </summary>
        private object m_objXInitMin;

        /// <summary>
        /// member        : m_fXInitInterval
        /// datatype      : float
        /// description   : to store XaxisInterval for Store state
        /// </summary>
        private float m_fXInitInterval = 0.0f;

        /// <summary>
        /// member        : m_bSaveOriginalState
        /// datatype      : bool
        /// description   : to check whether to Save OriginalState or not
        /// </summary>
        private bool m_bSaveOriginalState = false;

        /// <summary>
        /// member        : m_InitTrendCategory
        /// datatype      : TrendCategory
        /// description   : to store TrendCategory for Store state
        /// </summary>
        private enmTrendCategory m_InitTrendCategory;
        
        /// <summary>
        /// member        : m_TrendDisplayMode
        /// datatype      : enum
        /// description   : to get the mode of the Trend Display
        /// </summary>
        private TrendDisplayMode m_TrendDisplayMode = TrendDisplayMode.Normal;

        /// <summary>
        /// member        : m_ptCursorPosF
        /// datatype      : PointF
        /// description   : to get the point where to draw ellipse
        /// </summary>
        private PointF m_ptCursorPosF;

        /// <summary>
        /// member        : m_bKeepTableValues
        /// datatype      : bool
        /// description   : to keep the table rows during the repaint of a clicked readout
        /// </summary>
        private bool m_bKeepTableValues = false;

        /// <summary>
        /// Utility Class Object
        /// </summary>
        private Utility m_objutility = new Utility();

        #endregion Private Attributes

        #region Constructors

        /// <summary>
        /// inherited constructor from Windows.Forms.UserControl
        /// </summary>
        public TrendDisplay()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            InitializeStyles();
        }
        /// <summary>
        /// Adds the control to the parent's Controls before InitializeComponent creates the child
        /// buttons; InitializeStyles then docks it to fill the parent.
        /// </summary>
        public TrendDisplay(Form Parent)
        {
            Parent.Controls.Add(this);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            InitializeStyles();
        }

        public TrendDisplay(Form parent, Rectangle rectPos)
        {
            // The control is placed in the parent's Controls before its own child controls are
            // created, and then given the position and size from rectPos.
            parent.Controls.Add(this);
            this.Location = rectPos.Location;
            this.Height = rectPos.Height;
            this.Width = rectPos.Width;
           
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Add any constructor code after InitializeComponent call
            InitializeStyles();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// This method initiallizes
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            string strMethodName = "Initialize";
            bool bResult = false;
            // Every toolbar image loaded below and the cursor bitmaps that SetCursor and the zoom
            // buttons load later use this folder as their path prefix, so the image files must sit
            // in an Images folder under it.
            m_ImagePath = m_objutility.GetExecutablePath(System.Windows.Forms.Application.ExecutablePath )+ "\\Images\\";
            m_GridColor = Color.Green;
            m_nGridSize = 5;
            m_bShowGrid = true;
            m_strTrendTitle = "My Trend";
            m_strXAxisLabel = "X-Axis";
            m_strYAxisLabel = "Y-Axis";
            m_bShowLabels = true;
            // X ticks default to every 5 value units and Y ticks to every 10; with the 0 to 100 Y
            // range that percent items set, CalculateIntervals gets Ceiling(100 / 10) = 10 Y
            // intervals.
            m_fXValInterval = 5;
            m_fYValInterval = 10;
            // Offsets are in pixels: the Y axis is drawn 50 pixels from the left edge, and the X
            // axis 50 pixels above the bottom of the graph area (m_nHeight), not above the bottom
            // of the control.
            m_fXOffset = 50;
            m_fYOffset = 50;
            // X starts as plain DateTime; DecideTrendCategory replaces it with one of the
            // Number_10Pow units once an X range is known, and most drawing code draws nothing for
            // plain DateTime.
            m_XTrendCategory = enmTrendCategory.DateTime;
            m_YTrendCategory = enmTrendCategory.Percent;
            // While the table is shown, OnPaint gives the graph 70 percent of the control height
            // and the DataGridView the rest.
            m_nGraphSizePercent = 70;
            
            // One missing or unreadable file stops the remaining image loads and makes Initialize
            // return false, but the class variables are still initialized below.
            try
            {
                //to set the images on the toolbar
                btnHandMode.Image = Image.FromFile(m_ImagePath + "Move.png");
                btnZoomIn.Image = Image.FromFile(m_ImagePath + "zoom_in.png");
                btnZoomOut.Image = Image.FromFile(m_ImagePath + "zoom_out.png");
                btnOriginalState.Image = Image.FromFile(m_ImagePath + "home.png");
                btnConfigure.Image = Image.FromFile(m_ImagePath + "Configure.ico");
                btnViewGrid.Image = Image.FromFile(m_ImagePath + "IX.png");
                bResult = true;
            }
            catch (Exception Err)
            {  
                // m_objIExceptionMgr is only set by Connect(IToolInfrastructure, string), so this
                // report can only be made after Connect has run.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName ,"Image for the Trend toolbar is not available. Err: " + Err,enmExceptionType.Exception,"Help");
                bResult = false;
            }          

            // Runs whether or not the images loaded; it seeds the ranges, resets the flags and
            // creates m_lstTrendInfo and m_dgView, which OnPaint needs once there are items.
            InitiallizeClassVariables();
            return bResult;
        }

        /// <summary>
        /// This method connects
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="objIToolInfrastructure"></param>
        /// <param name="objEditorRule"></param>
        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objEditorRule)
        {         
         
        }

        /// <summary>
        /// This method is to localize the all controls developed in the corresponding language specified by the user
        /// </summary>
        /// <param name="objCultureInfo">instance of CultureInfo</param>
        /// <param name="objRM">instance of Resourcemanager</param>
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            // Both arguments must be non-null; with either one null nothing changes, not even the
            // thread cultures.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Changing the current thread culture affects every later Convert.ToSingle,
                // Convert.ToDateTime and ToString on this thread, including how AddTrendItem
                // parses its string points and how tick labels are formatted.
                System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /// <summary>
        /// This method is to get EntityEventArgs
        /// </summary>
        /// <returns></returns>
        public EntityEventArgs GetContext()
        {
            return null;
        }

        /// <summary>
        /// This method is to get EntityEventArgs
        /// </summary>
        /// <returns></returns>
        public string GetCurrentEvent()
        {
            return null;
        }

        /// <summary>
        /// This method selects   Entity
        /// </summary>
        /// <param name="objEntity">Entity</param>
        /// <param name="enmInfoType">enmSelectInfotype</param>
        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
        }

        /// <summary>
        /// This method selects all 
        /// </summary>
        public void SelectAll()
        {
        }

        /// <summary>
        /// This method shows the windows form
        /// </summary>
        void IView.Show()
        {
            // Explicit IView member that forwards to Control.Show on this user control.
            this.Show();
        }

        /// <summary>
        ///  to rename Control
        /// </summary>
        /// <param name="objEntity"> Entity</param>
        public void Rename(Entity objEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// to find Control
        /// </summary>
        /// <param name="strValue">string</param>
        public void Find(string strValue)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        ///  to replace Control
        /// </summary>
        /// <param name="strOldValue">string</param>
        /// <param name="strNewValue">string</param>
        public void Replace(string strOldValue, string strNewValue)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Set objEntity's background color
        /// </summary>
        /// <param name="strEntityGUID"> entity id</param>
        /// <param name="strBackColor"> back color</param>
        /// <returns></returns>
        public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
        {
            return false;
        }

        /// <summary>
        /// Set objEntity's fore color
        /// </summary>
        /// <param name="strEntityGUID"> entity id</param>
        /// <param name="strForeColor"> forecolor</param>
        /// <returns></returns>
        public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
        {
            return false;
        }

        /// <summary>
        /// Enables refreshing of view
        /// </summary>
        public void RefreshView()
        {
            // Runs the reset button's handler first, so the X range, interval, category, zoom
            // factor and zoom direction return to the saved original state; that handler reads
            // neither argument, so a null EventArgs is accepted, and it already repaints once
            // before the Refresh here repaints again.
            btnOriginalState_Click(this, null);
            this.Refresh();
            this.Update();
        }

        /// <summary>
        /// updates the trend
        /// </summary>
        public void UpdateTrend()
        {           
            // Refresh invalidates and repaints at once, so OnPaint has finished before this
            // returns; FindPointValue relies on that when it sets m_bKeepTableValues around a call
            // to this method.
            this.Refresh();
            this.Update();
        }

        /// <summary>
        /// Get the parent entity
        /// </summary>
        /// <returns></returns>
        public Entity GetParentEntity()
        {
            return null;
        }

        /// <summary>
        /// This method uninitializes the properties
        /// </summary>
        /// <returns>bool</returns>
        public bool Uninitialize()
        {
            return true;
        }

        /// <summary>
        /// This method is for handling windows events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This method sets / relocates the enity in this trend display
        /// </summary>
        /// <param name="objEntityCollection">EntityCollection</param>
        /// <param name="objParentEntity"></param>
        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
        }

        /// <summary>
        /// Gets the bitmap of the trend
        /// </summary>
        /// <returns>System.Drawing.Bitmap</returns>
        public Bitmap GetBitMap()
        {
            return null;
        }

        /// <summary>
        /// Function to do relavent tasks
        /// </summary>
        /// <param name="Sender"> Ex: ClickedNode</param>
        /// <param name="objMenuDetails">Ex : ContextMenu</param>

        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
        }

        /// <summary>
        /// This method to used to initialize the trend display
        /// </summary>
        /// <param name="objIToolInfra"></param>
        public void Connect(IToolInfrastructure objIToolInfra, string strFeatures)
        {
            // The feature list is also what switches on the table, labels and grid for this
            // control.
            string strMethodname = "Connect";
            try
            {
                // Fetched first so that the catch below can report a failure in any of the later
                // calls.
                m_objIExceptionMgr = objIToolInfra.GetIExceptionMgr();
                m_objIToolInfra = objIToolInfra;
                // The resource manager from the infrastructure replaces one set earlier by
                // Localize, and SetButtonToolTip reads its tooltip texts from whichever is stored
                // last.
                m_objRM = m_objIToolInfra.GetResourceManager();

                // strFeatures is split on commas and each entry is compared case-insensitively but
                // without trimming, so " allowshowlabels" with a leading space matches nothing; a
                // null strFeatures throws here and goes to the catch.
                string[] arrFeatures = strFeatures.Split(',');
                for (int nCount = 0; nCount < arrFeatures.Length; nCount++)
                {
                    //setting this property to true will enable to view datagridform for the tooltip
                    if (arrFeatures[nCount].ToLower().Equals("allowshowdatagrid"))
                    {
                        // Features can only switch flags on; an absent feature leaves the flag as
                        // it was. InitiallizeClassVariables, run by Initialize, sets m_bShowTable
                        // back to false and m_bShowGrid to true.
                        m_bShowTable = true;
                    }

                    //setting this property to true will enable to view label names in the trend display control
                    if (arrFeatures[nCount].ToLower().Equals("allowshowlabels"))
                    {
                        m_bShowLabels = true;
                    }

                    //seting this property to true will enable to show grid to the trend display control
                    if (arrFeatures[nCount].ToLower().Equals("allowshowcanvasgrid"))
                    {
                        m_bShowGrid = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // If fetching the exception manager itself failed there is no manager to report
                // to, and the error is dropped.
                if (m_objIExceptionMgr != null)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodname, ex, enmExceptionType.Exception, "");
                }
            }
        }

        /// <summary>
        /// to get the TrendDislayInfo
        /// </summary>
        /// <returns>TrendDisplayInfo</returns>
        public TrendDisplayInfo GetTrendDisplayInfo()
        {
            // Created before the try so the caller always gets an object, filled up to the field
            // where a copy threw.
            TrendDisplayInfo rTrendDisplayInfo = new TrendDisplayInfo();
            string strMethodName = "GetTrendDisplayInfo";
            try
            {
                //Setting the TrendDisplay Information.
                rTrendDisplayInfo.m_cGridColor = m_GridColor; 
                rTrendDisplayInfo.m_cTrendBackColor = BackColor; 
                rTrendDisplayInfo.m_intGridSize = (int)m_nGridSize; 
                rTrendDisplayInfo.m_strTrendName = m_strTrendTitle; 
                rTrendDisplayInfo.m_strXCaption = m_strXAxisLabel; 
                rTrendDisplayInfo.m_strYCaption = m_strYAxisLabel; 
                rTrendDisplayInfo.m_enmTrendXCategory = m_XTrendCategory; 
                rTrendDisplayInfo.m_enmTrendYCategory = m_YTrendCategory; 
                // The float offsets are truncated when copied, so an offset of 50.7 is reported as
                // 50.
                rTrendDisplayInfo.m_intXOffSet = (int)m_fXOffset; 
                rTrendDisplayInfo.m_intYOffSet = (int)m_fYOffset; 
                // Only these display settings travel in the info; the X and Y ranges, intervals,
                // zoom state and trend items are not included.
                rTrendDisplayInfo.m_intTrendRegionPercentage = m_nGraphSizePercent;
            }
            catch (Exception Err)
            {
                if (m_objIExceptionMgr != null)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Error in typecasting " + Err, enmExceptionType.Exception, "");
                }
            }
            return rTrendDisplayInfo;
        }

        /// <summary>
        /// to set the TrendDisplay Info
        /// </summary>
        /// <param name="objTrendDispInfo">TrendDisplayInfo</param>
        /// <returns>bool</returns>
        public bool SetTrendDisplayInfo(TrendDisplayInfo objTrendDispInfo)
        {
            bool bResult = false;
            string strMethodName = "SetTrendDisplayInfo";
            try
            {
                // A null info changes nothing and the method returns false.
                if (objTrendDispInfo != null)
                {
                    m_GridColor = objTrendDispInfo.m_cGridColor; 
                    BackColor = objTrendDispInfo.m_cTrendBackColor; 
                    // The int grid size is cast to ushort; a size of 0 makes OnPaint skip
                    // DrawGrid, and a negative size wraps to a large value.
                    m_nGridSize = (ushort)objTrendDispInfo.m_intGridSize; 
                    m_strTrendTitle = objTrendDispInfo.m_strTrendName; 
                    m_strXAxisLabel = objTrendDispInfo.m_strXCaption; 
                    m_strYAxisLabel = objTrendDispInfo.m_strYCaption; 
                    // Setting the X category here does not go through DecideTrendCategory; the
                    // next paint uses it as given together with the current X range.
                    m_XTrendCategory = objTrendDispInfo.m_enmTrendXCategory; 
                    m_YTrendCategory = objTrendDispInfo.m_enmTrendYCategory; 
                    m_fXOffset = objTrendDispInfo.m_intXOffSet; 
                    m_fYOffset = objTrendDispInfo.m_intYOffSet; 
                    m_nGraphSizePercent = objTrendDispInfo.m_intTrendRegionPercentage;
                    // Invalidate only queues a repaint, unlike UpdateTrend, which paints at once.
                    Invalidate();
                    bResult = true;
                }
            }
            catch (Exception Err)
            {
                if (m_objIExceptionMgr != null)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, Err, enmExceptionType.Exception, "");
                }
            }
            return bResult;
        }

        /// <summary>
        /// Set the XTrendPeriod
        /// </summary>
        /// <param name="dtFrom"></param>
        /// <param name="dtTo"></param>
        public void SetXTrendPeriod(DateTime dtFrom, DateTime dtTo)
        {
            // Marks the X range as set by the caller: the overload of AddTrendItem that takes a
            // full-scale value refuses items until this flag is set, and the other overload then
            // stops widening a date X range from the data.
            m_bSetDefaults = true;                        
            m_objXAxisMinValue = dtFrom;
            m_objXAxisMaxValue = dtTo;            
            // Chooses the X unit from dtTo minus dtFrom, for example a 40-day span gives
            // Number_10Pow5 (months); this only happens while the category is not Number or
            // Percent and no earlier zero-length span set m_bDefaultCategory.
            DecideTrendCategory();
        }

        /// <summary>
        /// to add the Trend
        /// </summary>
        /// <param name="strID">string</param>
        /// <param name="strDisplayName">string</param>
        /// <param name="arrXPointValues">String[]</param>
        /// <param name="arrYPointValues">String[]</param>
        /// <param name="strFSValue">string</param>
        /// <param name="Color">Color</param>
        /// <param name="strUnit">string</param>
        /// <returns>bool</returns>
        public bool AddTrendItem(string strID, string strDisplayName, string[] arrXPointValues, string[] arrYPointValues,string strFSValue, Color Color, string strUnit)
        {
            try
            {
                // This overload takes the X range as SetXTrendPeriod left it and never widens it,
                // so without a period it shows a message box and adds nothing.
                if (!m_bSetDefaults)
                {
                    MessageBox.Show("Defauls X values are not set");
                    return false;
                }

                // A duplicate ID is refused with false, and the item already stored keeps its
                // points.
                if (IsTrendItemExists(strID))
                {
                    return false;
                }

                TrendItem trendItem;
                trendItem = new TrendItem(strID, strDisplayName,Color);           

                TrendItemPoint pointValue;

                // Max is set to the caller's full-scale text only when Y is Percent; in other Y
                // categories this method does not set it.
                if (trendItem != null && m_YTrendCategory == enmTrendCategory.Percent)
                {
                    trendItem.Max = strFSValue;
                }
                // Both arrays must be non-null and non-empty; otherwise the item is still added,
                // but with no points.
                if (arrXPointValues != null && arrXPointValues.Length > 0 && arrYPointValues != null && arrYPointValues.Length > 0)
                {
                    // i walks the X values and k the Y values, and both advance once per pass, so
                    // the loop stops at the first null in either array; an X array longer than the
                    // Y array throws IndexOutOfRangeException on the Y read, which the catch
                    // reports.
                    for (int i = 0, k = 0; i < arrXPointValues.Length; i++)
                    {
                        pointValue = new TrendItemPoint();
                        pointValue.xVal = arrXPointValues[i];
                        pointValue.yVal = arrYPointValues[k];
                        
                        if(pointValue.xVal == null || pointValue.yVal == null)
                        {
                            break;
                        }
                        pointValue.yMax = trendItem.Max;
                        // The Y value is stored as a percentage of full scale: full scale "200"
                        // and Y "50" store "25"; yMax keeps "200" so the table and readouts can
                        // turn the percentage back into the raw value.
                        pointValue.yVal = Convert.ToString(Convert.ToSingle(arrYPointValues[i]) / Convert.ToSingle(trendItem.Max) * 100);
                        // The Y range is fixed at 0 to 100, replacing the float.MaxValue and
                        // float.MinValue seeds set by InitiallizeClassVariables.
                        m_objYAxisMaxValue = 100;
                        m_objYAxisMinValue = 0;
                       
                        trendItem.DataPoints.Add(pointValue);
                        k++;
                    }
                }
                
                // Items are keyed by ID; enumerating a Hashtable does not follow insertion order,
                // so the paint and table row order can differ from the order in which items were
                // added.
                m_htTrendItems.Add(strID, trendItem);
                // Paints at once; on the first paint that has items OnPaint also records the
                // original zoom state.
                UpdateTrend();
            }
            catch (Exception ex)
            {
                // A non-numeric Y or full-scale value ends up here; the Add above has been
                // skipped, so the item is not stored and the method returns false.
                m_objIExceptionMgr.HandleInfo(m_strFileName, "AddTrendItem", ex, enmExceptionType.Exception, "Help");
                return false;
            }
            return true;
        }

        /// <summary>
        /// to set the MinValue and MaxValue
        /// </summary>
        private void SetMinMax()
        {
            // Seeds the X range inverted, with the minimum at a far-future date and the maximum at
            // the earliest year, so the first real date replaces both ends in the comparisons of
            // AddTrendItem.
            if (m_XTrendCategory == enmTrendCategory.DateTime)
            {
                m_objXAxisMinValue = new DateTime(9998, 12, 31);
                m_objXAxisMaxValue = new DateTime(1, 1, 1);
            }
            else
            {
                // For a numeric X axis the seeds are float.MaxValue and float.MinValue, so the
                // first finite value becomes both the new minimum and the new maximum.
                m_objXAxisMinValue = float.MaxValue;
                m_objXAxisMaxValue = float.MinValue;
            }
        }



        /// <summary>
        /// to Add the Trend
        /// </summary>
        /// <param name="strID">string</param>
        /// <param name="strDisplayName">string</param>
        /// <param name="arrXPointValues">String[]</param>
        /// <param name="arrYPointValues">String[]</param>
        /// <param name="Color">Color</param>
        /// <returns>bool</returns>
        public bool AddTrendItem(string strID, string strDisplayName, string[] arrXPointValues, string[] arrYPointValues, Color Color)
        {
            string strMethodName = "AddTrendItem";

            //called only once to set the min max values for x axis
            if (m_htTrendItems.Count == 0)
            {
                SetMinMax();
            }

            // A duplicate ID is refused before any range is changed.
            if (IsTrendItemExists(strID))
            {
                return false;
            }

            TrendItem trendItem;
            TrendItemPoint pointValue;
            float fXcompareVal;
            float fYcompareVal;
            DateTime dtXcompareVal;

            try
            {
                trendItem = new TrendItem(strID, strDisplayName, Color); 
                // In Percent mode each item's full scale is the largest Y value in its own array,
                // so every item's peak maps to 100 percent.
                if (trendItem != null && m_YTrendCategory == enmTrendCategory.Percent)
                {
                    trendItem.Max = GetMaxOfTrendItem(arrYPointValues);
                }
                // With a null or empty array the item is added with no points; AddLines and
                // PopulateDataTable then skip it.
                if (arrXPointValues != null && arrXPointValues.Length > 0 && arrYPointValues != null && arrYPointValues.Length > 0)
                {
                    for (int i = 0, k = 0; i < arrXPointValues.Length; i++)
                    {
                        pointValue = new TrendItemPoint();
                        pointValue.xVal = arrXPointValues[i];
                        pointValue.yVal = arrYPointValues[k];
                        if (pointValue.xVal == null || pointValue.yVal == null)
                        {
                            break;
                        }
                        // Example: Y values "10", "40" and "20" have a maximum of 40 and are
                        // stored as "25", "100" and "50".
                        if (m_YTrendCategory == enmTrendCategory.Percent)
                        {
                            pointValue.yMax = trendItem.Max;
                            pointValue.yVal = Convert.ToString(Convert.ToSingle(arrYPointValues[i]) / Convert.ToSingle(trendItem.Max) * 100);
                            m_objYAxisMaxValue = 100;
                            m_objYAxisMinValue = 0;
                        }
                        else if (m_YTrendCategory == enmTrendCategory.Number)
                        {
                            // In Number mode the Y range widens to cover every Y value of every
                            // item added so far; it is never reseeded, so removing items does not
                            // shrink it.
                            fYcompareVal = Convert.ToSingle(pointValue.yVal);
                            if (Convert.ToSingle(m_objYAxisMinValue) > fYcompareVal)
                            {
                                m_objYAxisMinValue = fYcompareVal;
                            }
                            if (Convert.ToSingle(m_objYAxisMaxValue) < fYcompareVal)
                            {
                                m_objYAxisMaxValue = fYcompareVal;
                            }
                        }

                        // How the X range widens depends on the X category currently in force.
                        switch (m_XTrendCategory)
                        {
                            // A numeric X value widens the minimum and maximum directly.
                            case enmTrendCategory.Number:
                                fXcompareVal = Convert.ToSingle(pointValue.xVal);
                                if (Convert.ToSingle(m_objXAxisMinValue) > fXcompareVal)
                                {
                                    m_objXAxisMinValue = fXcompareVal;
                                }
                                if (Convert.ToSingle(m_objXAxisMaxValue) < fXcompareVal)
                                {
                                    m_objXAxisMaxValue = fXcompareVal;
                                }
                                break;

                            // All date-based categories share this branch because
                            // DecideTrendCategory may already have turned DateTime into one of the
                            // Number_10Pow units after an earlier add.
                            case enmTrendCategory.Number_10Pow4:
                            case enmTrendCategory.Number_10Pow5:
                            case enmTrendCategory.Number_10Pow6:
                            case enmTrendCategory.Number_10Pow7:
                            case enmTrendCategory.Number_10Pow8:
                            case enmTrendCategory.Number_10Pow9:
                            case enmTrendCategory.Number_10Pow10:
                            case enmTrendCategory.DateTime:

                                // A range set by SetXTrendPeriod is kept as it is; date values
                                // only widen the range when no period was given.
                                if (!m_bSetDefaults)
                                {
                                    dtXcompareVal = Convert.ToDateTime(pointValue.xVal);

                                    // CompareTo greater than 0 means the current minimum is later
                                    // than this point, so the point becomes the new minimum.
                                    if (Convert.ToDateTime(m_objXAxisMinValue).CompareTo(dtXcompareVal) > 0)
                                    {
                                        m_objXAxisMinValue = dtXcompareVal;
                                    }

                                    // CompareTo less than 0 means the current maximum is earlier
                                    // than this point, so the point becomes the new maximum.
                                    if (Convert.ToDateTime(m_objXAxisMaxValue).CompareTo(dtXcompareVal) < 0)
                                    {
                                        m_objXAxisMaxValue = dtXcompareVal;
                                    }
                                }
                                break;                             
                            default:
                                break;
                        }

                        trendItem.DataPoints.Add(pointValue);
                        k++;
                    }
                }

                // Without a period the X unit is recomputed from the widened range after every
                // add; with a period, SetXTrendPeriod has already chosen it.
                if (!m_bSetDefaults)
                {
                    DecideTrendCategory();
                }
                
                m_htTrendItems.Add(strID, trendItem);
                UpdateTrend();
            }
            catch (Exception ex)
            {
                // A parse failure partway through the arrays leaves the X and Y ranges already
                // widened by the points read before it, while the item itself is not added.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
                return false;
            }
            return true;
        }

        /// <summary>
        /// To check whether exists or not 
        /// </summary>
        /// <param name="strTrendItemID">string</param>
        /// <returns>bool</returns>
        public bool IsTrendItemExists(string strTrendItemID)
        {
            string strMethodName = "IsTrendItemExists";
            try
            {
                // Hashtable.Contains throws ArgumentNullException for a null key; the catch
                // reports it and the method answers false.
                if (m_htTrendItems != null && m_htTrendItems.Contains(strTrendItemID))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
                return false;
            }
            return false;
        }

        /// <summary>
        /// to Remove All trend Items
        /// </summary>
        /// <returns>bool</returns>
        public bool RemoveAllTrendItems()
        {
            bool bResult = false;
            string strMethodName = "RemoveAllTrendItems";
            try
            {
                m_htTrendItems.Clear();
                // Makes the next paint that has items record a new original state, so the reset
                // button returns to the range of the next data set; the X range itself is reseeded
                // by the next AddTrendItem call.
                m_bSaveOriginalState = true;                
                // Repaints at once, so the plot shows no items right away.
                UpdateTrend();
                bResult = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
                bResult = false;
            }            
            return bResult;
        }       

        /// <summary>
        /// to Remove the Trend Items
        /// </summary>
        /// <param name="strTrendItemID">string</param>
        /// <returns></returns>
        public bool RemoveTrendItem(string strTrendItemID)
        {
            string strMethodName = "RemoveTrendItem";
            try
            {
                // Unlike adding or clearing, removing one item does not repaint and does not
                // shrink the X or Y range; the item stays drawn until the next paint.
                if (IsTrendItemExists(strTrendItemID))
                {
                    m_htTrendItems.Remove(strTrendItemID);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
                return false;
            }
        }        

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// This method does the paint
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            string strMethodName = "OnPaint";          

            // With the table shown, the graph keeps the top m_nGraphSizePercent of the height: a
            // 387-pixel-high control at 70 percent gives (387 * 70) / 100 = 270 with integer
            // division, and DisplayDataGrid fills the remaining 117 pixels.
            if (m_bShowTable)
            {
                m_nHeight = (Height * m_nGraphSizePercent) / 100;
                // The red ring marks the position last clicked for a readout in FindPointValue;
                // m_ptCursorPosF is the top-left of its 10 by 10 box, and it is drawn on every
                // paint while the table is shown.
                pe.Graphics.DrawEllipse(new Pen(new SolidBrush(Color.Red), 2), new RectangleF(m_ptCursorPosF, new Size(10, 10)));
            }
            else
            {
                m_nHeight = Height;
            }

            // The original state is recorded on the first paint that has items after Initialize or
            // RemoveAllTrendItems, so it captures the category and range that adding items
            // produced.
            if (m_bSaveOriginalState && m_htTrendItems.Count > 0)
            {
                SaveOriginalState();
                m_bSaveOriginalState = false;
            }
            // The list is cleared on each paint, so the orange rings drawn further down come only
            // from entries added during this paint.
            if (m_lstTrendInfo != null)
            {
                m_lstTrendInfo.Clear();
            }

            // Raises the Paint event before this control draws its own content, so anything drawn
            // by outside handlers lies under the grid and the trends.
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            // A grid size of 0 would make the loops in DrawGrid step by nothing and never end, so
            // the grid is skipped in that case.
            if (m_bShowGrid && m_nGridSize > 0)
            {
                DrawGrid(g);
            }
            DrawTrendTitle(g);

            if (m_bShowXAxis)
            {
                DrawXAxis(g);
            }
            if (m_bShowYAxis)
            {
                DrawYAxis(g);
            }

            if (m_bShowLabels)
            {
                DrawLabels(g);
            }
            try
            {
                // Ticks, paths, rings and the table need at least one item; with none, only the
                // grid, title, axes and captions are drawn.
                if (m_htTrendItems != null && m_htTrendItems.Count > 0)
                {
                    // CalculateIntervals must run first: the tick drawing and GetPoints read the
                    // pixel intervals and interval counts it derives from the current range and
                    // size.
                    CalculateIntervals();
                    DrawXPoints(g);
                    DrawYPoints(g);
                    // Each item's GraphicsPath is rebuilt for the current range before
                    // DrawTrendItems strokes them; AddLines also draws the dashed segments that
                    // enter the plot from the left of the Y axis straight onto the canvas.
                    foreach (DictionaryEntry entry in m_htTrendItems)
                    {
                        TrendItem trendItem = (TrendItem)entry.Value;
                        AddLines(trendItem,g);
                    }
                    DrawTrendItems(g);
                    foreach (TrendInfo trendInfo in m_lstTrendInfo)
                    {
                        g.DrawEllipse(new Pen(Color.Orange), trendInfo.rectangle);
                    }
                    if (m_bShowTable && !m_bKeepTableValues)
                    {
                        // Each paint, except the one showing a clicked readout, recreates the table
                        // and fills one row per item from its last data point.
                        DisplayDataGrid();
                        if (m_htTrendItems != null && m_htTrendItems.Count > 0)
                        {
                            // PopulateDataTable binds the new table to m_dgView, replacing any
                            // readout values written by an earlier click.
                            PopulateDataTable();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here stops the rest of the paint, for example when m_lstTrendInfo or
                // m_dgView is still null because Initialize has not run.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// to draw the Trend Title
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawTrendTitle(Graphics objGraphics)
        {
            Pen objPen = new Pen(Color.White);
            SolidBrush sBrush = new SolidBrush(Color.White);
            SizeF objTiteleSize = objGraphics.MeasureString(m_strTrendTitle, Font);
            // The title is right-aligned against the control's right edge and drawn one text
            // height below the top; a title 60 pixels wide on a 485-pixel-wide control starts at x
            // = 425.
            objGraphics.DrawString(m_strTrendTitle, Font, sBrush, Width - objTiteleSize.Width, 0 + objTiteleSize.Height);
            objPen.Dispose();
            sBrush.Dispose();
        }

        /// <summary>
        /// To Draw The Grid
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawGrid(Graphics objGraphics)
        {
            // Alpha 200 of 255 keeps the grid colour slightly transparent over the background.
            Pen objPen = new Pen(Color.FromArgb(200, m_GridColor.R, m_GridColor.G, m_GridColor.B), 1.0f);

            // Horizontal lines step upward from the bottom of the graph area, so there is always a
            // line on its bottom edge; with m_nHeight 270 and a grid size of 5 they fall at 270,
            // 265 and so on down to 0.
            for (int nHoriLine = m_nHeight; nHoriLine >= 0 ; nHoriLine = nHoriLine - m_nGridSize)
            {
                objGraphics.DrawLine(objPen, 0, nHoriLine, Width, nHoriLine);
            }

            // Vertical lines step right from x = 0, stop before Width and reach down only to
            // m_nHeight, so they stay out of the table area.
            for (int nVerLine = 0; nVerLine < Width; nVerLine = nVerLine + m_nGridSize)
            {
                objGraphics.DrawLine(objPen, nVerLine, 0, nVerLine, m_nHeight);
            }
            objPen.Dispose();
        }

        /// <summary>
        /// to Draw The X - Axis
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawXAxis(Graphics objGraphics)
        {
            Pen objPen = new Pen(Color.White, 1.0f);
            // The X axis lies m_fYOffset above the bottom of the graph area; with m_nHeight 270
            // and an offset of 50 it is drawn at y = 220.
            objGraphics.DrawLine(objPen, 0, m_nHeight - m_fYOffset, Width, m_nHeight - m_fYOffset);
            objPen.Dispose();
        }

        /// <summary>
        /// to Draw The Y - Axis
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawYAxis(Graphics objGraphics)
        {
            Pen objPen = new Pen(Color.White, 1.0f);
            // The Y axis is the vertical line at x = m_fXOffset and spans the whole graph height.
            objGraphics.DrawLine(objPen, m_fXOffset, 0, m_fXOffset, m_nHeight);
            objPen.Dispose();
        }

        /// <summary>
        /// to Draw The Labels
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawLabels(Graphics objGraphics)
        {
            string strMethodName = "DrawLabels";
            SolidBrush objSBrush = new SolidBrush(Color.White);
            Pen objPen = new Pen(Color.Red);
            SizeF objLabelSize = objGraphics.MeasureString(m_strXAxisLabel, Font);
            // The X caption is right-aligned and raised two text heights above the bottom of the
            // graph area.
            objGraphics.DrawString(m_strXAxisLabel, Font, objSBrush, Width - objLabelSize.Width, (m_nHeight - (objLabelSize.Height * 2)));//top
            StringFormat drawFormat = new StringFormat();
            drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;
            drawFormat.Alignment = StringAlignment.Center;
            // The Y caption is drawn vertically at the left edge; its y position reuses the X
            // caption's measured width, so a longer X caption moves the Y caption further down.
            objGraphics.DrawString(m_strYAxisLabel, Font, objSBrush, 0,objLabelSize.Width,drawFormat);
            try
            {
                //to draw the Timestatmp in the left of Right Screen in Degital signs
                DateTime dt = new DateTime();
                // dt stays DateTime.MinValue unless the X minimum currently holds a DateTime; the
                // Number case below draws no date text anyway.
                GetMinDateTime(ref dt);
                string strData = null;
                SizeF objValueSize;

                // For each date unit, context from the coarser units is drawn at the right of the
                // X caption and the name of the tick unit at mid-width; for Number_10Pow7 the
                // ticks are hours, so the short date of the minimum is shown with "HOUR".
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number_10Pow4:
                        // The years unit shows the span as "first year - last year", taken from
                        // the minimum and maximum of the X range.
                        strData = dt.Year.ToString() + " - " + Convert.ToDateTime(m_objXAxisMaxValue).Year;
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("YEAR", Font);
                        objGraphics.DrawString("YEAR", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        strData = dt.Year.ToString();
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("MONTH", Font);
                        objGraphics.DrawString("MONTH", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        // Format "Y" with the en-US culture is the month-and-year pattern, the
                        // context for day ticks.
                        strData = dt.ToString("Y", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("DAY", Font);
                        objGraphics.DrawString("DAY", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        // Format "d" is the short date, the context for hour ticks and, below, for
                        // minute ticks.
                        strData = dt.ToString("d", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("HOUR", Font);
                        objGraphics.DrawString("HOUR", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        strData = dt.ToString("d", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("MINUTE", Font);
                        objGraphics.DrawString("MINUTE", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        // Format "g" adds the short time to the date, the context for second
                        // ticks.
                        strData = dt.ToString("g", System.Globalization.CultureInfo.CreateSpecificCulture("en-us"));
                        objValueSize = objGraphics.MeasureString(strData, Font);
                        objGraphics.DrawString(strData, Font, objSBrush, Width - objValueSize.Width - objLabelSize.Width - 10, (m_nHeight - (objValueSize.Height * 2)));

                        objValueSize = objGraphics.MeasureString("SECOND", Font);
                        objGraphics.DrawString("SECOND", Font, objSBrush, (Width / 2), (m_nHeight - (objValueSize.Height * 2)));//bottom
                        break;
                    // Number, plain DateTime and the milliseconds unit get neither range text nor
                    // a unit name.
                    case enmTrendCategory.Number:
                        break;
                    case enmTrendCategory.DateTime:
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        break;
                    default:                       
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
            objPen.Dispose();
            objSBrush.Dispose();
        }

        /// <summary>
        /// to Draw the Trend Items
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawTrendItems(Graphics objGraphics)
        {
            string strMethodName = "DrawTrendItems";
            Pen pen = new Pen(Color.Red);
            try
            {
                if (m_htTrendItems != null && m_htTrendItems.Count > 0)
                {
                    foreach (DictionaryEntry oDictionaryEntry in m_htTrendItems)
                    {
                        TrendItem trendItem = (TrendItem)oDictionaryEntry.Value;
                        // Hidden items keep their points but are not stroked; one pen is reused
                        // and takes each shown item's colour and thickness in turn.
                        if (trendItem.ShowTrendItem)
                        {
                            pen.Color = trendItem.TrendItemColor;
                            pen.Width = trendItem.Thickness;
                            // Strokes the path AddLines built during this paint, as lines only,
                            // without point markers.
                            objGraphics.DrawPath(pen, trendItem.Points);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
            pen.Dispose();
        }

        protected void DrawDisplayNames(Graphics g)
        {
        }

        /// <summary>
        /// to Draw The XPoints
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawXPoints(Graphics objGraphics)
        {
            Pen pen = new Pen(Color.Red);
            // Draws m_nXNoOfIntervals + 1 vertical tick lines, one on each interval boundary
            // including both ends, so 6 intervals give 7 lines, each running from the top down to
            // the X axis.
            for (int i = 0; i <= m_nXNoOfIntervals; i++)
            {
                // Boundary i lies i pixel intervals right of the Y axis: an offset of 50 and a
                // pixel interval of 60.8 put boundary 2 at x = 171.6.
                float nX = m_fXOffset + i * m_fXPixelInterval;
                objGraphics.DrawLine(pen, nX, 0, nX, m_nHeight - m_fYOffset);
                DrawXValues(objGraphics, i, nX);
            }
            pen.Dispose();
        }
       
        /// <summary>
        /// to Draw the XValus
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        /// <param name="nLinePixel">int</param>
        /// <param name="nX">float</param>
        protected void DrawXValues(Graphics objGraphics, int nLinePixel, float nX)
        {
            string strMethodName = "DrawXValues";
            SolidBrush sBrush = new SolidBrush(Color.White);
            float value = 0;

            // The label size is measured for the text "0" rather than for the label drawn, so
            // every label is shifted by the same amount from its tick.
            SizeF objSize = objGraphics.MeasureString(value.ToString(), Font);
            try
            {
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        // Numeric labels count up from the X minimum in steps of the value
                        // interval: a minimum of 10 and an interval of 5 give 10, 15, 20 and so
                        // on.
                        value = Convert.ToSingle(m_objXAxisMinValue) + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height/2);
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        // Year labels start one year before the minimum's year, matching
                        // GetPoints, which places year y at (y - minimum year + 1) intervals right
                        // of the axis; a minimum year Y gives a first label of Y - 1.
                        value = Convert.ToDateTime(m_objXAxisMinValue).Year - 1 + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        // Month and day labels use the same one-unit shift: a range starting in
                        // month 3 labels its first tick 2.
                        value = Convert.ToDateTime(m_objXAxisMinValue).Month - 1 + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        value = Convert.ToDateTime(m_objXAxisMinValue).Day - 1 + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        // Hour, minute, second and millisecond labels start at the minimum's own
                        // unit without that shift, matching GetPoints for those units.
                        value = Convert.ToDateTime(m_objXAxisMinValue).Hour + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        value = Convert.ToDateTime(m_objXAxisMinValue).Minute + nLinePixel * m_fXValInterval;
                        // Minute labels carry the minimum's hour in front, so hour 14 and minute
                        // 30 give "14:30".
                        objGraphics.DrawString(Convert.ToDateTime(m_objXAxisMinValue).Hour + ":" + value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        DateTime dtDate = Convert.ToDateTime(m_objXAxisMinValue);
                        value = dtDate.Second + nLinePixel * m_fXValInterval;
                        // Second labels carry the minimum's hour and minute in front, in the form
                        // hour:minute:second.
                        objGraphics.DrawString(Convert.ToDateTime(m_objXAxisMinValue).Hour + ":" + Convert.ToDateTime(m_objXAxisMinValue).Minute + ":" + value.ToString() ,Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        value = Convert.ToDateTime(m_objXAxisMinValue).Millisecond + nLinePixel * m_fXValInterval;
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        nX - objSize.Width / 2, m_nHeight - m_fYOffset + objSize.Height / 2);
                        break;
                    // Plain DateTime and any other category draw no X labels.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
            sBrush.Dispose();
        }

        /// <summary>
        /// to Draw the YValues
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        /// <param name="nLinePixel">int</param>
        /// <param name="nY">float</param>
        protected void DrawYValues(Graphics objGraphics, int nLinePixel, float nY)
        {
            string strMethodName = "DrawYValues";
            SolidBrush sBrush = new SolidBrush(Color.White);
            try
            {
                // Y labels count up from the Y minimum in steps of the value interval: on the
                // percent range 0 to 100 with an interval of 10, tick i reads i * 10.
                float value = Convert.ToSingle(m_objYAxisMinValue) + nLinePixel * m_fYValInterval;
                SizeF objSize = objGraphics.MeasureString(value.ToString(), Font);
                switch (m_YTrendCategory)
                {
                     case enmTrendCategory.Number:
                        // Placing the text at m_fXOffset minus its width puts the label's right
                        // edge on the Y axis, with its top at the tick's y.
                        objGraphics.DrawString(value.ToString(), Font, sBrush,
                        m_fXOffset - objSize.Width , nY);
                        break;
                    case enmTrendCategory.Percent:
                        // The "%" suffix is measured together with the number, so the longer label
                        // still ends at the axis.
                        objSize = objGraphics.MeasureString(value.ToString() + "%", Font);
                        objGraphics.DrawString(value.ToString() + "%", Font, sBrush,
                        m_fXOffset - objSize.Width, nY);

                        break;
                    default:
                        break;                     
                }
            }           
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
            sBrush.Dispose();         
        }
       
        /// <summary>
        /// to Draw the Ypoints
        /// </summary>
        /// <param name="objGraphics">Graphics</param>
        protected void DrawYPoints(Graphics objGraphics)
        {
            Pen pen = new Pen(Color.Red);
            SolidBrush sBrush = new SolidBrush(Color.White);
            // Ticks run upward from the X axis at i = 0, m_nYNoOfIntervals + 1 of them including
            // both ends.
            for (int i = 0; i <= m_nYNoOfIntervals; i++)
            {
                // Tick i lies i pixel intervals above the X axis: with m_nHeight 270, an offset of
                // 50 and a pixel interval of 20 the ticks fall at 220, 200 and so on, so tick 10
                // sits at y = 20.
                float nY = m_nHeight - i * m_fYPixelInterval - m_fYOffset;
                // Each Y tick is a 5-pixel stub just left of the Y axis.
                objGraphics.DrawLine(pen, m_fXOffset - 5, nY, m_fXOffset, nY);
                DrawYValues(objGraphics, i, nY);
            }
            pen.Dispose();
            sBrush.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// to Set The Tool Tip
        /// </summary>
        private void SetButtonToolTip()
        {
            string strMethodName = "SetButtonToolTip";
            try
            {
                // A new ToolTip is created on each call and its texts are looked up by key, so
                // m_objRM must be set by Connect or Localize before Initialize runs; without it
                // the lookup throws and the catch reports it.
                ToolTip tt = new ToolTip();
                tt.SetToolTip(btnViewGrid, m_objRM.GetString("DISPLAY_TREND_GRID"));
                tt.SetToolTip(btnHandMode, m_objRM.GetString("MOVE_TREND_INTERVALS"));
                tt.SetToolTip(btnOriginalState, m_objRM.GetString("SWITCH_ORIGINAL_STATE"));
                tt.SetToolTip(btnZoomIn, m_objRM.GetString("ZOOM_IN"));
                tt.SetToolTip(btnZoomOut, m_objRM.GetString("ZOOM_OUT"));
                tt.SetToolTip(btnConfigure, m_objRM.GetString("CONFIGURE_TREND"));
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// to Decide the Trend Category
        /// </summary>
        private void DecideTrendCategory()
        {
            string strMethodName = "DecideTrendCategory";
            try
            {
                // Only date-based X ranges are classified; Number and Percent keep their category,
                // and once a zero-length span has set m_bDefaultCategory later calls change
                // nothing.
                if (m_XTrendCategory != enmTrendCategory.Number && m_XTrendCategory != enmTrendCategory.Percent && !m_bDefaultCategory)
                {                    
                    if (m_bDefaultCategory)
                    {
                        m_bDefaultCategory = false;
                    }
                    // The span is maximum minus minimum; while the range still holds float values
                    // the DateTime conversion throws InvalidCastException, and the catch leaves
                    // the category unchanged.
                    TimeSpan myTimespan = Convert.ToDateTime(Convert.ToDateTime(m_objXAxisMaxValue)).Subtract(Convert.ToDateTime(m_objXAxisMinValue));
                    
                    // The thresholds run from coarse to fine: at least 365 days picks years, at
                    // least 31 days picks months, then the first non-zero day, hour, minute,
                    // second or millisecond part; a span of 2 days 3 hours picks days, and one of
                    // 45 minutes picks minutes.
                    if (myTimespan.TotalDays >= 365)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow4;
                    }
                    else if (myTimespan.TotalDays >= 31)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow5;
                    }
                    else if (myTimespan.Days > 0)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow6;
                    }
                    else if (myTimespan.Hours > 0)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow7;
                    }
                    else if (myTimespan.Minutes > 0)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow8;
                    }
                    else if (myTimespan.Seconds > 0)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow9;
                    }
                    else if (myTimespan.Milliseconds > 0)
                    {
                        m_XTrendCategory = enmTrendCategory.Number_10Pow10;
                    }
                    else
                    {
                        // A zero or negative span, such as the inverted seed range before any date
                        // was added, falls back to months and sets m_bDefaultCategory, which stops
                        // any further reclassification.
                        m_bDefaultCategory = true;
                        m_XTrendCategory = enmTrendCategory.Number_10Pow5;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Error in typecasting" + ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// to Get The Max of trenditem
        /// </summary>
        /// <param name="arrYPointValues">String[]</param>
        /// <returns>string</returns>
        private string GetMaxOfTrendItem(string[] arrYPointValues)
        {
            // Starts at float.MinValue so any value raises it; a null or empty array returns the
            // text of float.MinValue.
            float fMax = float.MinValue;
            string strMethodName = "GetMaxOfTrendItem";
            try
            {
                if (arrYPointValues != null && arrYPointValues.Length > 0)
                {
                    for (int i = 0; i < arrYPointValues.Length; i++)
                    {
                        // Convert.ToSingle returns 0 for a null string, so a null entry does not
                        // throw here, and the check below then ends the scan at it.
                        float fVal = Convert.ToSingle(arrYPointValues[i]);
                        if (arrYPointValues[i] == null)
                        {
                            break;
                        }
                        if (fMax < fVal)
                        {
                            fMax = fVal;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A non-numeric entry makes the method return null after the report.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Error in Typecasting " + ex, enmExceptionType.Exception, "Help");
                return null;
            }
            // Returned as text because Max holds text and is parsed again for every point.
            return fMax.ToString();
        }

        /// <summary>
        /// to display the Datagrid
        /// </summary>
        private void DisplayDataGrid()
        {
            // Users cannot edit cells; only code writes them, as FindPointValue does with readout
            // values.
            m_dgView.EditMode = DataGridViewEditMode.EditProgrammatically;
            
            m_dgView.Visible = true;
            // The grid fills the strip below the graph area at full width, from y = m_nHeight down
            // to the bottom; with the 270-pixel example it is 117 pixels high.
            m_dgView.Location = new Point(0, m_nHeight);
            m_dgView.Size = new Size(this.Width, this.Height - m_nHeight);
            m_dgView.AllowUserToAddRows = false;
            m_dgView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            
            // A new empty table is built on every call; PopulateDataTable fills it and binds it to
            // the grid.
            CreateDataTable();

            DataGridViewCellStyle cellStyleText = new DataGridViewCellStyle();
            cellStyleText.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyleText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            // Cells and headers are centred, with bold headers, and these styles are set again on
            // each call.
            m_dgView.DefaultCellStyle = cellStyleText;
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            m_dgView.ColumnHeadersDefaultCellStyle = headerStyle;
        }

        /// <summary>
        /// to create a DataTable
        /// </summary>
        private void CreateDataTable()
        {
            m_dtTabularDispaly = new DataTable();
            // PopulateDataTable and FindPointValue write cells by position, so this column order
            // must stay: 0 ID, 1 name, 2 full scale, 3 X value, 4 concentration, 5 colour.
            DataColumn dcTrendItemID = new DataColumn("TrendItemID");
            DataColumn dcTrendItem = new DataColumn("TrendItem");
            DataColumn dcFullScale = new DataColumn("FullScale");
            DataColumn dcXValue = new DataColumn("X-Value");
            DataColumn dcConc = new DataColumn("Gas Concentration");
            DataColumn dcColor = new DataColumn("Color");
            m_dtTabularDispaly.Columns.Add(dcTrendItemID);
            m_dtTabularDispaly.Columns.Add(dcTrendItem);
            m_dtTabularDispaly.Columns.Add(dcFullScale);
            m_dtTabularDispaly.Columns.Add(dcXValue);
            m_dtTabularDispaly.Columns.Add(dcConc);
            m_dtTabularDispaly.Columns.Add(dcColor);
            // TrendItemID is the primary key, so FindPointValue can use Rows.Contains and
            // Rows.Find with an item ID, and a second row with the same ID would be refused with
            // an exception.
            m_dtTabularDispaly.PrimaryKey = new DataColumn[] { m_dtTabularDispaly.Columns["TrendItemID"] };
        }

        /// <summary>
        /// To Populate the Datatble
        /// </summary>
        private void PopulateDataTable()
        {
            try
            {
                foreach (DictionaryEntry entry in m_htTrendItems)
                {
                    TrendItem trendItem = (TrendItem)entry.Value;
                    // An item with no points has no last point to show, so it gets no row.
                    if (trendItem.DataPoints.Count == 0)
                    {
                        continue;
                    }
                    DataRow dataRow = m_dtTabularDispaly.NewRow();
                    dataRow[0] = trendItem.ID;
                    dataRow[1] = trendItem.DisplayName;
                    // The full-scale column shows the item's Max, which is only set for the
                    // Percent Y category.
                    dataRow[2] = trendItem.Max;
                    // Only each item's last data point is shown.
                    dataRow[3] = trendItem.DataPoints[trendItem.DataPoints.Count - 1].xVal;

                    if (m_YTrendCategory == enmTrendCategory.Percent)
                    {
                        // Percent values are turned back into raw units: 25 percent with a full
                        // scale of 200 gives 50.
                        dataRow[4] = Convert.ToString((Convert.ToSingle(trendItem.DataPoints[trendItem.DataPoints.Count - 1].yVal) * Convert.ToSingle(trendItem.DataPoints[trendItem.DataPoints.Count - 1].yMax)) / 100);
                    }
                    else
                    {
                        dataRow[4] = trendItem.DataPoints[trendItem.DataPoints.Count - 1].yVal;
                    }


                    m_dtTabularDispaly.Rows.Add(dataRow);
                    // Binding again inside the loop makes the row just added exist in m_dgView at
                    // once, so it is the last grid row and its colour cell can be painted with the
                    // item's colour.
                    m_dgView.DataSource = m_dtTabularDispaly;
                    m_dgView.Rows[m_dgView.RowCount - 1].Cells[5].Style.BackColor = trendItem.TrendItemColor;
                }
                // The ID and X-value columns are hidden, and the full-scale column is shown only
                // for the Percent Y category.
                m_dgView.Columns[0].Visible = false;
                m_dgView.Columns[3].Visible = false;
                if (m_YTrendCategory != enmTrendCategory.Percent)
                {
                    m_dgView.Columns[2].Visible = false;
                }

                // Sorting is switched off so grid rows keep the table order that the colour cells
                // were painted for.
                foreach (DataGridViewColumn dc in m_dgView.Columns)
                {
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "AddDataToDataTable", ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// To get the Minimum DateTime
        /// </summary>
        /// <param name="dtMin">DataTime</param>
        private void GetMinDateTime(ref DateTime dtMin)
        {
            try
            {
                // dtMin is left as passed in unless the X minimum currently holds a DateTime;
                // callers pass a default DateTime, so a numeric range leaves DateTime.MinValue
                // there, and a null minimum throws and is reported.
                Type tType =   m_objXAxisMinValue.GetType();
                if (tType.FullName == "System.DateTime")
                {
                    dtMin = Convert.ToDateTime(m_objXAxisMinValue);
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "GetMinDateTime", ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// To Get the Max DateTime
        /// </summary>
        /// <param name="dtMax">DateTime</param>
        private void GetMaxDateTime(ref DateTime dtMax)
        {
            try
            {
                // Same rule for the maximum: dtMax changes only when the X maximum holds a
                // DateTime.
                Type tType = m_objXAxisMaxValue.GetType();
                if (tType.FullName == "System.DateTime")
                {
                    dtMax = Convert.ToDateTime(m_objXAxisMaxValue);
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "GetMaxDateTime", ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// to Calculate the Intervals
        /// </summary>
        private void CalculateIntervals()
        {
            // fXVal is the width of the X range counted in the unit of the current category.
            float fXVal = 0;
            
            DateTime dtMaxXVal = new DateTime();
            DateTime dtMinXVal = new DateTime();
            GetMaxDateTime(ref dtMaxXVal);
            GetMinDateTime(ref dtMinXVal);
            switch (m_XTrendCategory)
            {
                case enmTrendCategory.Number:
                    fXVal = Convert.ToSingle(m_objXAxisMaxValue) - Convert.ToSingle(m_objXAxisMinValue);
                    break;
                case enmTrendCategory.Number_10Pow4:
                    // Date units count the difference in that one field plus one, so a range
                    // inside a single year counts 1, and January to June counts 6 - 1 + 1 = 6
                    // months.
                    fXVal = dtMaxXVal.Year - dtMinXVal.Year + 1;
                    break;
                case enmTrendCategory.Number_10Pow5:
                    fXVal = dtMaxXVal.Month - dtMinXVal.Month + 1;
                    break;
                case enmTrendCategory.Number_10Pow6:
                    fXVal = dtMaxXVal.Day - dtMinXVal.Day + 1;
                    break;
                case enmTrendCategory.Number_10Pow7:
                    fXVal = dtMaxXVal.Hour - dtMinXVal.Hour + 1;
                    break;
                case enmTrendCategory.Number_10Pow8:
                    fXVal = dtMaxXVal.Minute - dtMinXVal.Minute + 1;
                    break;
                case enmTrendCategory.Number_10Pow9:
                    fXVal = dtMaxXVal.Second - dtMinXVal.Second + 1;
                    break;
                case enmTrendCategory.Number_10Pow10:
                    fXVal = dtMaxXVal.Millisecond - dtMinXVal.Millisecond + 1;
                    break;
                default:
                    break;
            }
            try
            {
                // The Y width is maximum minus minimum, 100 on the percent range.
                float fYVal = Convert.ToSingle(m_objYAxisMaxValue) - Convert.ToSingle(m_objYAxisMinValue);

                // A zero X or Y width keeps the previous pixel interval instead of dividing by
                // zero.
                if (fXVal != 0)
                {
                    // Pixels per value interval on X: the usable width (Width minus m_fYOffset and
                    // m_fDistanceLeft) times the interval, over the range width; Width 485, 50 and
                    // 20 pixels, interval 1 and 6 months give (485 - 50 - 20) * 1 / 6 ≈ 69.2.
                    m_fXPixelInterval = ((Width - m_fYOffset - m_fDistanceLeft) * m_fXValInterval) / fXVal;
                }
                if (fYVal != 0)
                {
                    // On Y the same rule uses the graph height: (270 - 50 - 20) * 10 / 100 = 20
                    // pixels per 10 percent.
                    m_fYPixelInterval = ((m_nHeight - m_fYOffset - m_fDistanceLeft) * m_fYValInterval) / fYVal;
                }
                float fTemp = 0;
                if (m_fXValInterval != 0)
                {
                    fTemp = fXVal / m_fXValInterval;
                    // Interval counts round up so a partial interval still gets a tick: a range of
                    // 6 with an interval of 5 gives 2 intervals.
                    m_nXNoOfIntervals = (int)Math.Ceiling(fTemp);
                }
                if (m_fYValInterval != 0)
                {
                    fTemp = fYVal / m_fYValInterval;
                    m_nYNoOfIntervals = (int)Math.Ceiling(fTemp);
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "CalculateIntervals", ex, enmExceptionType.Exception, "Help");
            }
        }
       
        /// <summary>
        /// to check whether the point lies within the X-Axis range
        /// </summary>
        /// <param name="dtPointValue">DateTime</param>
        /// <returns>bool</returns>
        private bool IsValidPoint(DateTime dtPointValue)
        {
            DateTime dtMaxValue = new DateTime();
            DateTime dtMinValue = new DateTime();
            GetMaxDateTime(ref dtMaxValue);
            GetMinDateTime(ref dtMinValue);
            // True only for a point inside the minimum-to-maximum range, both ends included; with
            // a numeric range both bounds stay DateTime.MinValue, so only a point equal to that
            // passes.
            if (dtMinValue.CompareTo(dtPointValue) <= 0 && dtMaxValue.CompareTo(dtPointValue) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To get the points for the X and Y - Axis
        /// </summary>
        /// <param name="pointValue">TrendItemPoint</param>
        /// <param name="strID">string</param>
        /// <returns>PointF</returns>
        private PointF GetPoints(TrendItemPoint pointValue, string strID)
        {
            // A point outside the X range comes back with both coordinates 0, which AddLines
            // treats as a gap.
            PointF pF = new PointF();
            DateTime dtMinValue = new DateTime();
            GetMinDateTime(ref dtMinValue);
            try
            {
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        // Numeric X: the distance from the minimum in value intervals times the
                        // pixels per interval; with minimum 10, interval 5, 60 pixels per interval
                        // and an offset of 50, x value 25 maps to 50 + 3 * 60 = 230.
                        pF.X = m_fXOffset + ((Convert.ToSingle(pointValue.xVal) - Convert.ToSingle(m_objXAxisMinValue)) / m_fXValInterval) * m_fXPixelInterval;
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)) == true)
                        {
                            // The +1 puts the minimum's year one interval right of the axis,
                            // matching the year - 1 labels; the whole-number field difference is
                            // divided by the float interval, so fractions of an interval are kept.
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Year - dtMinValue.Year + 1) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                           
                        }
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)) == true)
                        {
                            // Months use the same +1 shift as years, matching the month - 1 labels
                            // in DrawXValues.
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Month - dtMinValue.Month + 1) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                           
                        }
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)))
                        {
                            // Days use the same +1 shift, matching the day - 1 labels.
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Day - dtMinValue.Day + 1) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                            
                        }
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)))
                        {
                            // Hours, minutes, seconds and milliseconds have no shift, so the
                            // minimum's own unit sits on the Y axis.
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Hour - dtMinValue.Hour) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                            
                        }
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)))
                        {
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Minute - dtMinValue.Minute) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                            
                        }
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)))
                        {
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Second - dtMinValue.Second) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        else
                        {
                            return pF;                            
                        }
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        if (IsValidPoint(Convert.ToDateTime(pointValue.xVal)))
                        {
                            pF.X = m_fXOffset + ((Convert.ToDateTime(pointValue.xVal).Millisecond - dtMinValue.Millisecond) / m_fXValInterval) * m_fXPixelInterval;
                        }
                        break;
                    default:                        
                        break;
                }
                // Only the Number and Percent Y categories set a y; any other category leaves it
                // 0.
                switch (m_YTrendCategory)
                {
                    case enmTrendCategory.Number:
                    case enmTrendCategory.Percent:
                        // y counts down from the Y maximum because screen y grows downward, and
                        // m_fDistanceLeft keeps the maximum that many pixels below the top; with
                        // maximum 100, interval 10 and 20 pixels per interval, a value of 75 lands
                        // at (100 - 75) / 10 * 20 + 20 = 70.
                        pF.Y = ((Convert.ToSingle(m_objYAxisMaxValue) - Convert.ToSingle(pointValue.yVal)) / m_fYValInterval) * m_fYPixelInterval + m_fDistanceLeft;                       
                        break;
                }
            }
            catch(Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "GetPoints", ex, enmExceptionType.Exception, "Help");
                return pF;
            }
            return pF;
        }

        /// <summary>
        /// TO Collect the TrendInfo
        /// </summary>
        /// <param name="pointValue">TrendItemPoint</param>
        /// <param name="pF">PointF</param>
        /// <param name="strID">string</param>
        private void CollectTrendInfo(TrendItemPoint pointValue, PointF pF,string strID)
        {
            TrendInfo trendInfo = new TrendInfo();
            trendInfo.XData = pointValue.xVal;
            if (m_YTrendCategory == enmTrendCategory.Percent)
            {
                // Percent values are turned back into raw units with the point's own full scale.
                trendInfo.YData = Convert.ToString((Convert.ToSingle(pointValue.yVal) * Convert.ToSingle(pointValue.yMax)) / 100);
            }
            else
            {
                trendInfo.YData = pointValue.yVal;
            }
            trendInfo.pointF = pF;
            // An 8 by 8 hit box centred on the point, which OnPaint outlines with an orange ring.
            trendInfo.rectangle = new Rectangle((int)pF.X - 4, (int)pF.Y - 4, 8, 8);
            trendInfo.ID = strID;
            m_lstTrendInfo.Add(trendInfo);
        }

        /// <summary>
        /// To Add the Lines For The Trend Items
        /// </summary>
        /// <param name="trendItem">TrendItem</param>
        /// <param name="g">Graphics</param>
        private void AddLines(TrendItem trendItem,Graphics g)
        {
            // The path is rebuilt on every paint from the current range, and the first point only
            // seeds previousPointF. An item with no points keeps an empty path.
            trendItem.Points.Reset();
            if (trendItem.DataPoints.Count == 0)
            {
                return;
            }
            // GetPoints reads the pixel intervals that CalculateIntervals set earlier in the same
            // paint, so this method is only valid inside OnPaint's sequence.
            PointF previousPointF = GetPoints(trendItem.DataPoints[0],trendItem.ID);
            trendItem.Points.SetMarkers();
            try
            {
                for (int i = 1; i < trendItem.DataPoints.Count; i++)
                {
                    PointF currentPointF = GetPoints(trendItem.DataPoints[i],trendItem.ID);
                    // A segment that enters the plot from the left of the Y axis is not added to
                    // the path; a dash-dot-dot line is drawn straight onto the canvas from the
                    // axis to the current point, starting at the current y plus half the vertical
                    // gap, so previous y 100 and current y 60 start it at 80.
                    if (previousPointF.X < m_fXOffset && currentPointF.X > m_fXOffset)
                    {
                        // A previous point at x = 0 is one GetPoints rejected as outside the
                        // range, so no entry line is drawn from it.
                        if (previousPointF.X > 0)
                        {
                            Pen objPen = new Pen(trendItem.TrendItemColor);
                            objPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot ;
                            PointF pF = new PointF();
                            pF.Y = Math.Abs(previousPointF.Y - currentPointF.Y) / 2 + currentPointF.Y;
                            pF.X = m_fXOffset;
                            g.DrawLine(objPen, pF, currentPointF);
                        }
                    }
                    // Segments join the path only when the previous point is at or right of the Y
                    // axis; anything starting left of it is left out.
                    if (previousPointF.X >= m_fXOffset)
                    {
                        // (0, 0) marks a current point outside the X range; a zero-length line at
                        // the previous point is added instead of a line toward the top-left
                        // corner.
                        if (currentPointF.X == 0 && currentPointF.Y == 0)
                        {
                            trendItem.Points.AddLine(previousPointF, previousPointF);
                        }
                        else
                        {
                            trendItem.Points.AddLine(previousPointF, currentPointF);
                        }
                    }
                    previousPointF = currentPointF;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "CalculatePoints", ex, enmExceptionType.Exception, "Help");
            }
        }
       
        /// <summary>
        /// To FindPointValues
        /// </summary>
        /// <param name="nXPoint">int</param>
        /// <param name="nYPoint">int</param>
        private void FindPointValue(int nXPoint, int nYPoint)
        {
            try
            {
                // Tests the click against each consecutive pair of points in every item's path
                // and, for each pair whose line passes within 5 pixels vertically of the click,
                // writes a reading into that item's table row; later matches overwrite earlier
                // ones, each with its own repaint.
                foreach (DictionaryEntry entry in m_htTrendItems)
                {
                    TrendItem trendItem = (TrendItem)entry.Value;
                    // PathPoints come from the path AddLines built in the last paint, so readings
                    // follow what is currently on screen.
                    PointF[] arrPoints = trendItem.Points.PathPoints;
                    for (int i = 0; i < arrPoints.Length; i++)
                    {
                        if (i + 1 >= arrPoints.Length)
                            break;
                        // Slope of the line through points i and i + 1; a vertical pair gives an
                        // infinite or NaN slope in float arithmetic rather than an exception, and
                        // a NaN line matches no click.
                        float nSlope = (arrPoints[i + 1].Y - arrPoints[i].Y) / (arrPoints[i + 1].X - arrPoints[i].X);
                        float nYIntercept = arrPoints[i].Y - nSlope * arrPoints[i].X;

                        float nYValue = nSlope * nXPoint + nYIntercept;

                        // A click matches when it lies within 5 pixels above or below the line at
                        // the click's x: a line y of 120 matches clicks from y 116 to 124.
                        if ((nYPoint + 5 > nYValue && nYPoint - 5 < nYValue))
                        {
                            DateTime dtMinXVal = new DateTime();
                            GetMinDateTime(ref dtMinXVal);
                            // Inverts the y formula of GetPoints: value = Y maximum - (y -
                            // m_fDistanceLeft) / pixels per interval * value interval; with
                            // maximum 100, interval 10 and 20 pixels, line y 70 reads 75.
                            float fValue = Convert.ToSingle(m_objYAxisMaxValue) - (nYValue - m_fDistanceLeft) / m_fYPixelInterval * m_fYValInterval;
                            string strVal = null;
                            if (m_YTrendCategory == enmTrendCategory.Percent)
                            {
                                // For the Percent category the reading is scaled back to raw units
                                // with the item's full scale.
                                strVal = Convert.ToString(fValue * Convert.ToSingle(trendItem.Max) / 100);
                            }
                            else
                            {
                                strVal = fValue.ToString();
                            }
                            
                            float nTempValue = 0;                            
                            // On a sloped line x is recovered from the line's y, and since nYValue
                            // was computed from nXPoint this gives nXPoint back up to rounding; on
                            // a flat line the click x is used directly.
                            if (nSlope == 0)
                            {
                                nTempValue = nXPoint;
                            }
                            else
                            {
                                nTempValue = (nYValue - nYIntercept) / nSlope;
                            }
                            string strData = null;
                            switch (m_XTrendCategory)
                            {
                                case enmTrendCategory.Number:
                                    // Inverts the numeric X mapping of GetPoints and rounds up:
                                    // offset 50, 60 pixels per interval, interval 5 and minimum 10
                                    // turn x 230 into (230 - 50) / 60 * 5 + 10 = 25.
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval + Convert.ToSingle(m_objXAxisMinValue)));
                                    break;
                                case enmTrendCategory.Number_10Pow4:
                                    // Years, months and days subtract 1 to undo the +1 shift that
                                    // GetPoints applies for those units.
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval - 1 + dtMinXVal.Year));
                                    break;
                                case enmTrendCategory.Number_10Pow5:
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval - 1 + dtMinXVal.Month));
                                    // Finer units append the coarser parts of the X minimum as
                                    // text, so a month reading reads month/year and a day reading
                                    // reads day/month/year.
                                    strData = strData + "/" + dtMinXVal.Year;
                                    break;
                                case enmTrendCategory.Number_10Pow6:
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval - 1 + dtMinXVal.Day));
                                    strData = strData + "/" + dtMinXVal.Month + "/" + dtMinXVal.Year;
                                    break;
                                case enmTrendCategory.Number_10Pow7:
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval + dtMinXVal.Hour));
                                    // Hour, minute and second readings put the minimum's date, and
                                    // its hour and minute where coarser, in front of the computed
                                    // value.
                                    strData = dtMinXVal.Day + "/" + dtMinXVal.Month + "/" + dtMinXVal.Year + " " + strData;
                                    break;
                                case enmTrendCategory.Number_10Pow8:
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval + dtMinXVal.Minute));
                                    strData = dtMinXVal.Day + "/" + dtMinXVal.Month + "/" + dtMinXVal.Year + " " + dtMinXVal.Hour + " : " + strData;
                                    break;
                                case enmTrendCategory.Number_10Pow9:
                                    strData = Convert.ToString((int)Math.Ceiling(((nTempValue - m_fXOffset) / m_fXPixelInterval) * m_fXValInterval + dtMinXVal.Second));
                                    strData = dtMinXVal.Day + "/" + dtMinXVal.Month + "/" + dtMinXVal.Year + " " + dtMinXVal.Hour + ":" + dtMinXVal.Minute + " : " + strData;
                                    break;
                                case enmTrendCategory.Number_10Pow10:
                                    break;
                                default:
                                    break;
                            }
                            // Only an item that already has a table row gets the reading; an item
                            // without a row is skipped.
                            if (m_dtTabularDispaly.Rows.Contains(trendItem.ID))
                            {
                                DataRow dataRow = m_dtTabularDispaly.Rows.Find(trendItem.ID);
                                dataRow[3] = strData;
                                dataRow[4] = strVal;
                                // The click position is kept so the next paint draws the red ring
                                // there.
                                m_ptCursorPosF.X = nXPoint;
                                m_ptCursorPosF.Y = nYPoint;
                                // The flag stops OnPaint from rebuilding the table during this
                                // repaint, so the reading just written stays visible; it can be
                                // cleared right after because UpdateTrend returns only once the
                                // paint has run.
                                m_bKeepTableValues = true;
                                UpdateTrend();
                                m_bKeepTableValues = false;
                            }                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "FindPoints", ex, enmExceptionType.Exception, "Help");
            }
        }
        
        /// <summary>
        /// To Find Zoom Min and Max
        /// </summary>
        /// <param name="fXValue">float</param>
        /// <param name="fMin">float</param>
        /// <param name="fMax">float</param>
        private void FindMinAndMaxForZoom(float fXValue, ref float fMin, ref float fMax)
        {
            // Slides the window [fMin, fMax) right by one value interval at a time until it
            // contains fXValue, trying at most m_nXNoOfIntervals + 2 positions; starting at [2, 7)
            // with interval 5, the value 13.4 fails at [2, 7) and [7, 12) and is found in [12,
            // 17).
            for (int i = 0; i <= m_nXNoOfIntervals + 1; i++)
            {
                if (fMin <= fXValue && fXValue < fMax)
                {
                    return;
                }
                else
                {
                    fMin = fMin + m_fXValInterval;
                    fMax = fMax + m_fXValInterval;
                }
            }
        }

        /// <summary>
        /// To ZoomIn the Trend
        /// </summary>
        /// <param name="MouseXVal">int</param>
        private void ZoomIn(int MouseXVal)
        {
            float fMin = 0;
            float fMax = 0;
            float fXValue = 0;

            DateTime dtMaxVal = new DateTime();
            DateTime dtMinVal = new DateTime();
            GetMinDateTime(ref dtMinVal);
            GetMaxDateTime(ref dtMaxVal);
            try
            {
                float fValue;
                DateTime dtValue;
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        // The mouse x is turned into an X value by inverting the numeric mapping
                        // of GetPoints.
                        fXValue = Convert.ToSingle(m_objXAxisMinValue) + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        // Numeric zoom halves the tick interval and keeps the half of the range on
                        // the clicked side: range 0 to 100 clicked at 80 becomes 50 to 100, and
                        // "R" is appended so ZoomOut knows which side to reopen.
                        m_fXValInterval = m_fXValInterval / 2.0f;
                        fValue = (Convert.ToSingle(m_objXAxisMaxValue) + Convert.ToSingle(m_objXAxisMinValue)) / 2.0f;
                        if (fValue < fXValue)
                        {
                            m_objXAxisMinValue = fValue;
                            m_strZoomDirection = m_strZoomDirection + "R";
                        }
                        else
                        {
                            m_objXAxisMaxValue = fValue;
                            m_strZoomDirection = m_strZoomDirection + "L";
                        }
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        // The year window starts at the year before the minimum, matching the axis
                        // labels, and FindMinAndMaxForZoom moves it onto the tick interval under
                        // the mouse.
                        fMin = dtMinVal.Year - 1;
                        fMax = fMin + m_fXValInterval;
                        fXValue = dtMinVal.Year - 1 + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        // A window one unit wide moves down to the next finer unit with the saved
                        // original interval; otherwise the interval is divided by the saved
                        // original, so with an original interval of 5 the first zoom leaves 5 / 5
                        // = 1 and the next zoom moves to months. Each step adds one to
                        // m_nZoomFactor for the zoom-out path.
                        if (fMax - fMin == 1)
                        {
                            m_XTrendCategory = enmTrendCategory.Number_10Pow5;
                            m_fXValInterval = m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        // Year 9999 is the last year DateTime can hold, so adding a year to it
                        // would throw; the maximum is set to its last second directly.
                        if (dtMaxVal.Year == 9999)
                        {
                            dtValue = new DateTime(9999, 12, 31, 23, 59, 59);                                                        
                        }
                        else
                        {
                            // Moves the maximum to the last second of year fMax: the year becomes
                            // fMax, the chain steps to the first moment of the next year, then
                            // goes back one second.
                            dtValue = dtMaxVal.AddYears((int)fMax - dtMaxVal.Year).AddYears(1).AddMonths(-dtMaxVal.Month).AddMonths(1).AddDays(-dtMaxVal.Day).AddDays(1).AddHours(-dtMaxVal.Hour).AddMinutes(-dtMaxVal.Minute).AddSeconds(-dtMaxVal.Second).AddSeconds(-1);                            
                        }
                        m_objXAxisMaxValue = dtValue;
                        if ((int)fMin + 1 >= 9999)
                        {
                            dtValue = new DateTime(9999, 1, 1);
                        }
                        else
                        {
                            // Moves the minimum to the first moment of year fMin + 1, the first
                            // whole year inside the window, since fMin sits one year before the
                            // label.
                            dtValue = dtMinVal.AddYears((int)fMin + 1 - dtMinVal.Year).AddMonths(1).AddMonths(-dtMinVal.Month).AddDays(-dtMinVal.Day).AddDays(1).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);                           
                        }
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        fMin = dtMinVal.Month - 1;
                        fMax = fMin + m_fXValInterval;
                        fXValue = dtMinVal.Month - 1 + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        if (fMax - fMin == 1)
                        {
                            m_XTrendCategory = enmTrendCategory.Number_10Pow6;
                            m_fXValInterval = m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        // Month windows are capped at month 12 before the dates are built.
                        if ((int)fMax > 12)
                        {
                            fMax = 12;
                        }
                        // The maximum becomes the last day of month fMax at 23:59:59: day 1 at
                        // 23:59:59, then month fMax + 1, then back one day, so fMax 6 gives the
                        // last day of June.
                        dtValue = dtMaxVal.AddDays(1 - dtMaxVal.Day).AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                        dtValue = dtValue.AddMonths((int)fMax + 1 - dtValue.Month).AddDays(-1);
                        m_objXAxisMaxValue = dtValue;
                        // The minimum becomes day 1 of month fMin + 1 at midnight.
                        dtValue = dtMinVal.AddDays(1 - dtMinVal.Day).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                        dtValue = dtValue.AddMonths((int)fMin + 1 - dtValue.Month);                        
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        fMin = dtMinVal.Day - 1;
                        fMax = fMin + m_fXValInterval;
                        fXValue = dtMinVal.Day - 1 + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        if (fMax - fMin == 1)
                        {
                            m_XTrendCategory = enmTrendCategory.Number_10Pow7;
                            m_fXValInterval = m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        // Day windows are capped at day 31.
                        if ((int)fMax > 31)
                        {
                            fMax = 31;
                        }
                        // The maximum becomes day fMax at 23:59:59 of its month, and the minimum
                        // day fMin + 1 at midnight.
                        dtValue = dtMaxVal.AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                        dtValue = dtValue.AddDays((int)fMax - dtValue.Day);
                        m_objXAxisMaxValue = dtValue;
                        dtValue = dtMinVal.AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                        dtValue = dtValue.AddDays((int)fMin + 1 - dtValue.Day);                        
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        // Hours, minutes and seconds start the window at the minimum's own unit,
                        // without the one-unit shift.
                        fMin = dtMinVal.Hour;
                        fMax = dtMinVal.Hour + m_fXValInterval;
                        fXValue = dtMinVal.Hour + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        if (fMax - fMin == 1)
                        {
                            m_XTrendCategory = enmTrendCategory.Number_10Pow8;
                            m_fXValInterval = m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        if (fMax > 23)
                        {
                            fMax = 23;
                        }
                        // The maximum ends at minute 59, second 59 of hour fMax - 1 and the
                        // minimum starts at hour fMin with zero minutes and seconds, so the window
                        // covers hours fMin to fMax - 1.
                        dtValue = dtMaxVal.AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                        dtValue = dtValue.AddHours(fMax - 1 - dtValue.Hour);
                        m_objXAxisMaxValue = dtValue;
                        dtValue = dtMinVal.AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                        dtValue = dtValue.AddHours(fMin - dtValue.Hour);
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        fMin = dtMinVal.Minute;
                        fMax = dtMinVal.Minute + m_fXValInterval;
                        fXValue = dtMinVal.Minute + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        if (fMax - fMin == 1)
                        {
                            m_XTrendCategory = enmTrendCategory.Number_10Pow9;
                            m_fXValInterval = m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        if (fMax > 59)
                        {
                            fMax = 59;
                        }
                        dtValue = dtMaxVal.AddSeconds(59 - dtMaxVal.Second);
                        // Minutes follow the same pattern: the window covers minutes fMin to fMax
                        // - 1, with seconds set to 59 at the end and 0 at the start.
                        dtValue = dtValue.AddMinutes(fMax - 1 - dtValue.Minute);
                        m_objXAxisMaxValue = dtValue;
                        dtValue = dtMinVal.AddSeconds(-dtMinVal.Second);
                        dtValue = dtValue.AddMinutes(fMin - dtValue.Minute);                        
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        fMin = dtMinVal.Second;
                        fMax = dtMinVal.Second + m_fXValInterval;
                        fXValue = dtMinVal.Second + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        FindMinAndMaxForZoom(fXValue, ref fMin, ref fMax);
                        // Seconds are the finest zoom level: a one-second window returns without
                        // changing anything.
                        if (fMax - fMin == 1)
                        {
                            return;
                        }
                        else
                        {
                            m_fXValInterval = m_fXValInterval / m_fXInitInterval;
                            m_nZoomFactor = m_nZoomFactor + 1;
                        }
                        if (fMax > 59)
                        {
                            fMax = 59;
                        }
                        // The window covers seconds fMin to fMax - 1 of the current range.
                        dtValue = dtMaxVal.AddSeconds(fMax - 1 - dtMaxVal.Second);
                        m_objXAxisMaxValue = dtValue;
                        dtValue = dtMinVal.AddSeconds(fMin - dtMinVal.Second);                        
                        m_objXAxisMinValue = dtValue;
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        // For milliseconds only the clicked value is computed; the range is left
                        // unchanged.
                        fXValue = Convert.ToDateTime(m_objXAxisMinValue).Millisecond + (MouseXVal - m_fXOffset) / m_fXPixelInterval * m_fXValInterval;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "ZoomIn", ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// To Zoom Out of the Trend
        /// </summary>
        private void ZoomOut()
        {
            float fValue = 0;
            float nMin = 0;
            float nMax = 0;

            DateTime dtMaxVal = new DateTime();
            DateTime dtMinVal = new DateTime();
            GetMinDateTime(ref dtMinVal);
            GetMaxDateTime(ref dtMaxVal);
            try
            {
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        // Numeric zoom-out doubles the interval and reopens the side the last
                        // ZoomIn dropped: after "L" (left half 0 to 50 kept) the maximum becomes
                        // 50 * 2 - 0 = 100, after "R" (50 to 100 kept) the minimum becomes 50 * 2
                        // - 100 = 0; then that letter is removed.
                        m_fXValInterval = m_fXValInterval * 2.0f;
                        // The click handler calls ZoomOut for numeric ranges only when the
                        // direction string is non-empty, so there is always a last letter to read
                        // here.
                        if (m_strZoomDirection[m_strZoomDirection.Length - 1].Equals('L'))
                        {
                            m_objXAxisMaxValue = Convert.ToSingle(m_objXAxisMaxValue) * 2.0f - Convert.ToSingle(m_objXAxisMinValue);
                        }
                        else if (m_strZoomDirection[m_strZoomDirection.Length - 1].Equals('R'))
                        {
                            m_objXAxisMinValue = Convert.ToSingle(m_objXAxisMinValue) * 2.0f - Convert.ToSingle(m_objXAxisMaxValue);
                        }
                        m_strZoomDirection = m_strZoomDirection.Remove(m_strZoomDirection.Length - 1);
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        // Years are the coarsest unit and are left unchanged; dtTemp, declared in
                        // this switch section, stays in scope for the cases below, which assign it
                        // before using it.
                        DateTime dtTemp = new DateTime();
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        // An interval of 1 is the level reached by one zoom step: the zoom factor
                        // drops and, while it is still positive, the window widens to the whole
                        // years of the current range and the interval is multiplied back by the
                        // saved original.
                        if (m_fXValInterval == 1)
                        {
                            m_nZoomFactor = m_nZoomFactor - 1;
                            if (m_nZoomFactor > 0)
                            {
                                dtTemp = dtMaxVal.AddYears(1).AddMonths(-dtMaxVal.Month).AddMonths(1).AddDays(-dtMaxVal.Day).AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                                m_objXAxisMaxValue = dtTemp;
                                dtTemp = dtMinVal.AddMonths(1 - dtMinVal.Month).AddDays(1 - dtMinVal.Day).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                                m_objXAxisMinValue = dtTemp;
                                m_fXValInterval = m_fXValInterval * m_fXInitInterval;
                            }
                        }
                        else if (m_fXValInterval == m_fXInitInterval)
                        {
                            // With the interval back at the saved original, the view moves up to
                            // years: the maximum's year minus one is split into its century and a
                            // remainder, and a window of the original interval is found for the
                            // remainder; with interval 5 and a year ending in 13 the remainder 12
                            // falls in [10, 15), so the years ending 11 to 15 of that century are
                            // shown.
                            nMin = 0;
                            nMax = m_fXInitInterval;
                            fValue = dtMaxVal.Year - 1;
                            int nNoOfCentury = ((int)fValue / 100) * 100;
                            fValue = fValue % 100;
                            FindMinAndMaxForZoom(fValue, ref nMin, ref nMax);
                            nMin = nMin + nNoOfCentury;
                            nMax = nMax + nNoOfCentury;

                            // The year is capped at 9999 so AddYears stays within DateTime's
                            // range.
                            if (nMax > 9999)
                            {
                                nMax = 9999;
                            }                            

                            dtTemp = dtMaxVal.AddMonths(1 - dtMaxVal.Month).AddDays(1 - dtMaxVal.Day).AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                            dtTemp = dtTemp.AddYears((int)nMax + 1 - dtTemp.Year).AddDays(-1);
                            m_objXAxisMaxValue = dtTemp;
                            dtTemp = dtMinVal.AddMonths(1 - dtMinVal.Month).AddDays(1 - dtMinVal.Day).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);                            
                            dtTemp = dtTemp.AddYears((int)nMin + 1 - dtMinVal.Year);
                            m_objXAxisMinValue = dtTemp;
                            m_nZoomFactor = m_nZoomFactor - 1;
                            // Back at the coarser unit the interval becomes 1, so the next
                            // zoom-out there takes the interval-of-1 branch.
                            m_fXValInterval = 1;
                            m_XTrendCategory = enmTrendCategory.Number_10Pow4;
                        }
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        // Days widen in the same way: with an interval of 1 the window grows to
                        // whole months, and at the original interval the view moves up to months.
                        if (m_fXValInterval == 1)
                        {
                            m_nZoomFactor = m_nZoomFactor - 1;
                            if (m_nZoomFactor > 0)
                            {
                                dtTemp = dtMaxVal.AddMonths(1).AddDays(-dtMaxVal.Day).AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                                m_objXAxisMaxValue = dtTemp;
                                dtTemp = dtMinVal.AddDays(1 - dtMinVal.Day).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                                m_objXAxisMinValue = dtTemp;
                                m_fXValInterval = m_fXValInterval * m_fXInitInterval;
                            }
                        }
                        else if (m_fXValInterval == m_fXInitInterval)
                        {
                            nMin = 0;
                            nMax = m_fXInitInterval;
                            // Months are numbered from 0 here, so with interval 5 and a maximum in
                            // month 8 the value 7 falls in [5, 10), and months 6 to 10 are shown.
                            fValue = dtMaxVal.Month - 1;
                            FindMinAndMaxForZoom(fValue, ref nMin, ref nMax);

                            if (nMax > 12)
                            {
                                nMax = 12;
                            }

                            dtTemp = dtMaxVal.AddDays(1 - dtMaxVal.Day).AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                            dtTemp = dtTemp.AddMonths((int)nMax + 1 - dtTemp.Month).AddDays(-1);
                            m_objXAxisMaxValue = dtTemp;
                            dtTemp = dtMinVal.AddDays(1 - dtMinVal.Day).AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                            dtTemp = dtTemp.AddMonths((int)nMin + 1 - dtMinVal.Month);
                            m_objXAxisMinValue = dtTemp;
                            m_nZoomFactor = m_nZoomFactor - 1;
                            m_fXValInterval = 1;
                            m_XTrendCategory = enmTrendCategory.Number_10Pow5;
                        }
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        // Hours widen to whole days, or at the original interval move up to days,
                        // in the same pattern.
                        if (m_fXValInterval == 1)
                        {
                            m_nZoomFactor = m_nZoomFactor - 1;
                            if (m_nZoomFactor > 0)
                            {
                                dtTemp = dtMaxVal.AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                                m_objXAxisMaxValue = dtTemp;
                                dtTemp = dtMinVal.AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                                m_objXAxisMinValue = dtTemp;
                                m_fXValInterval = m_fXValInterval * m_fXInitInterval;
                            }
                        }
                        else if (m_fXValInterval == m_fXInitInterval)
                        {
                            nMin = 0;
                            nMax = m_fXInitInterval;
                            fValue = dtMaxVal.Day - 1;
                            FindMinAndMaxForZoom(fValue, ref nMin, ref nMax);

                            if (nMax > 31)
                            {
                                nMax = 31;
                            }

                            dtTemp = dtMaxVal.AddHours(23 - dtMaxVal.Hour).AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                            dtTemp = dtTemp.AddDays(nMax - dtTemp.Day);
                            m_objXAxisMaxValue = dtTemp;
                            dtTemp = dtMinVal.AddHours(-dtMinVal.Hour).AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                            dtTemp = dtTemp.AddDays(nMin + 1 - dtMinVal.Day);
                            m_objXAxisMinValue = dtTemp;
                            m_nZoomFactor = m_nZoomFactor - 1;
                            m_fXValInterval = 1;
                            m_XTrendCategory = enmTrendCategory.Number_10Pow6;
                        }
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        // Minutes widen to whole hours, or at the original interval move up to
                        // hours.
                        if (m_fXValInterval == 1)
                        {
                            m_nZoomFactor = m_nZoomFactor - 1;
                            if (m_nZoomFactor > 0)
                            {
                                dtTemp = dtMaxVal.AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                                m_objXAxisMaxValue = dtTemp;
                                dtTemp = dtMinVal.AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                                m_objXAxisMinValue = dtTemp;
                                m_fXValInterval = m_fXValInterval * m_fXInitInterval;
                            }
                        }
                        else if (m_fXValInterval == m_fXInitInterval)
                        {
                            nMin = 0;
                            nMax = m_fXInitInterval;
                            // The hour is taken from the stored maximum and shifted down by one
                            // before the window search.
                            fValue = Convert.ToDateTime(m_objXAxisMaxValue).Hour - 1;
                            FindMinAndMaxForZoom(fValue, ref nMin, ref nMax);

                            if (nMax > 23)
                            {
                                nMax = 23;
                            }

                            dtTemp = dtMaxVal.AddMinutes(59 - dtMaxVal.Minute).AddSeconds(59 - dtMaxVal.Second);
                            dtTemp = dtTemp.AddHours(nMax - 1 - dtTemp.Hour);
                            m_objXAxisMaxValue = dtTemp;
                            dtTemp = dtMinVal.AddMinutes(-dtMinVal.Minute).AddSeconds(-dtMinVal.Second);
                            dtTemp = dtTemp.AddHours(nMin - dtMinVal.Hour);
                            m_objXAxisMinValue = dtTemp;
                            m_nZoomFactor = m_nZoomFactor - 1;
                            m_fXValInterval = 1;
                            m_XTrendCategory = enmTrendCategory.Number_10Pow7;
                        }
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        // Seconds widen to whole minutes, or at the original interval move up to
                        // minutes.
                        if (m_fXValInterval == 1)
                        {
                            m_nZoomFactor = m_nZoomFactor - 1;
                            if (m_nZoomFactor > 0)
                            {
                                dtTemp = dtMaxVal.AddSeconds(59 - dtMaxVal.Second);
                                m_objXAxisMaxValue = dtTemp;
                                dtTemp = dtMinVal.AddSeconds(-dtMinVal.Second);
                                m_objXAxisMinValue = dtTemp;
                                m_fXValInterval = m_fXValInterval * m_fXInitInterval;
                            }
                        }
                        else if (m_fXValInterval == m_fXInitInterval)
                        {
                            nMin = 0;
                            nMax = m_fXInitInterval;
                            // Unlike the coarser units, the minute is used without subtracting
                            // one.
                            fValue = Convert.ToDateTime(m_objXAxisMaxValue).Minute;
                            FindMinAndMaxForZoom(fValue, ref nMin, ref nMax);

                            if (nMax > 59)
                            {
                                nMax = 59;
                            }

                            dtTemp = dtMaxVal.AddSeconds(59 - dtMaxVal.Second);
                            dtTemp = dtTemp.AddMinutes(nMax - 1 - dtTemp.Minute);
                            m_objXAxisMaxValue = dtTemp;
                            dtTemp = dtMinVal.AddSeconds(-dtMinVal.Second);
                            dtTemp = dtTemp.AddMinutes(nMin - dtTemp.Minute);
                            m_objXAxisMinValue = dtTemp;
                            m_nZoomFactor = m_nZoomFactor - 1;
                            m_fXValInterval = 1;
                            m_XTrendCategory = enmTrendCategory.Number_10Pow8;
                        }
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "ZoomOut", ex, enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// To save the Original state
        /// </summary>
        private void SaveOriginalState()
        {
            // Only the X range, interval and category are recorded; the Y range and the items are
            // not part of the saved state.
            m_objXInitMax = m_objXAxisMaxValue;
            m_objXInitMin = m_objXAxisMinValue;
            m_fXInitInterval = m_fXValInterval;
            m_InitTrendCategory = m_XTrendCategory;
        }

        /// <summary>
        /// To Draw the Original Graph
        /// </summary>
        private void DrawOriginalGraph()
        {
            // Restores the saved X state without touching the zoom factor or the direction string;
            // the click handler adjusts the zoom factor itself.
            m_objXAxisMaxValue = m_objXInitMax;
            m_objXAxisMinValue = m_objXInitMin;
            m_fXValInterval = m_fXInitInterval;
            m_XTrendCategory = m_InitTrendCategory;
        }

        /// <summary>
        /// To Scroll the graph
        /// </summary>
        private void ScrollGraph()
        {
            // A drag to the right calls MoveLeft, which shifts the range to later values by one
            // interval, and a drag to the left calls MoveRight, shifting to earlier values; the
            // drag length is not used, and a zero-length drag does nothing.
            if (m_nXMouseUp - m_nXMouseDown > 0)//left to right
            {
                MoveLeft();
            }
            else if (m_nXMouseUp - m_nXMouseDown < 0)//right to left
            {
                MoveRight();
            }
        }

        /// <summary>
        /// to Move the Trend to left
        /// </summary>
        private void MoveLeft()
        {
            DateTime dtMaxVal = new DateTime();
            DateTime dtMinVal = new DateTime();
            GetMaxDateTime(ref dtMaxVal);
            GetMinDateTime(ref dtMinVal);
            int nMonth = 0;

            try
            {
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        // A numeric range shifts by one value interval with no bound.
                        m_objXAxisMinValue = Convert.ToSingle(m_objXAxisMinValue) + m_fXValInterval;
                        m_objXAxisMaxValue = Convert.ToSingle(m_objXAxisMaxValue) + m_fXValInterval;
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        // Years shift by the whole-number part of the interval.
                        m_objXAxisMinValue = dtMinVal.AddYears((int)m_fXValInterval);
                        m_objXAxisMaxValue = dtMaxVal.AddYears((int)m_fXValInterval);
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        // Months shift only if the maximum's month plus the interval stays within
                        // 12, so the window stays inside its year; with the maximum in month 10
                        // and interval 3 the shift is refused.
                        nMonth = dtMaxVal.Month;
                        nMonth += (int)m_fXValInterval;
                        if (nMonth <= 12)
                        {
                            m_objXAxisMinValue = dtMinVal.AddMonths((int)m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddMonths((int)m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        // Days, hours, minutes and seconds use the same rule with limits of 31,
                        // 23, 59 and 59, checked against the maximum's field.
                        nMonth =  dtMaxVal.Day;
                        nMonth += (int)m_fXValInterval;
                        if (nMonth <= 31)
                        {
                            m_objXAxisMinValue = dtMinVal.AddDays(m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddDays(m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        nMonth = dtMaxVal.Hour;
                        nMonth += (int)m_fXValInterval;
                        if (nMonth <= 23)
                        {
                            m_objXAxisMinValue = dtMinVal.AddHours(m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddHours(m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        nMonth = dtMaxVal.Minute;
                        nMonth += (int)m_fXValInterval;
                        if (nMonth <= 59)
                        {
                            m_objXAxisMinValue = dtMinVal.AddMinutes(m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddMinutes(m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        nMonth = dtMaxVal.Second;
                        nMonth += (int)m_fXValInterval;
                        if (nMonth <= 59)
                        {
                            m_objXAxisMinValue = dtMinVal.AddSeconds(m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddSeconds(m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        // Milliseconds shift with no bound.
                        m_objXAxisMinValue = dtMinVal.AddMilliseconds(m_fXValInterval);
                        m_objXAxisMaxValue = dtMaxVal.AddMilliseconds(m_fXValInterval);
                        break;
                }
            }
            catch(Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "MoveLeft", ex, enmExceptionType.Exception, "Help");
            }
            // Repaints even when the shift was refused.
            UpdateTrend();
        }       

        /// <summary>
        /// To move the trend to Right
        /// </summary>
        private void MoveRight()
        {
            DateTime dtMaxVal = new DateTime();
            DateTime dtMinVal = new DateTime();
            GetMaxDateTime(ref dtMaxVal);
            GetMinDateTime(ref dtMinVal);
            int nMonth = 0;
            try
            {
                switch (m_XTrendCategory)
                {
                    case enmTrendCategory.Number:
                        m_objXAxisMinValue = Convert.ToSingle(m_objXAxisMinValue) - m_fXValInterval;
                        m_objXAxisMaxValue = Convert.ToSingle(m_objXAxisMaxValue) - m_fXValInterval;
                        break;
                    case enmTrendCategory.Number_10Pow4:
                        m_objXAxisMinValue = dtMinVal.AddYears(-(int)m_fXValInterval);
                        m_objXAxisMaxValue = dtMaxVal.AddYears(-(int)m_fXValInterval);
                        break;
                    case enmTrendCategory.Number_10Pow5:
                        // Moving back is allowed only while the minimum's month minus the interval
                        // stays at 1 or more; days also need at least 1, while hours, minutes and
                        // seconds allow 0.
                        nMonth = dtMinVal.Month;
                        nMonth -= (int)m_fXValInterval;
                        if (nMonth >= 1)
                        {
                            m_objXAxisMinValue = dtMinVal.AddMonths(-(int)m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddMonths(-(int)m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow6:
                        nMonth = dtMinVal.Day;
                        nMonth -= (int)m_fXValInterval;
                        if (nMonth >= 1)
                        {
                            m_objXAxisMinValue = dtMinVal.AddDays(-m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddDays(-m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow7:
                        nMonth = dtMinVal.Hour;
                        nMonth -= (int)m_fXValInterval;
                        if (nMonth >= 0)
                        {
                            m_objXAxisMinValue = dtMinVal.AddHours(-m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddHours(-m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow8:
                        nMonth = dtMinVal.Minute;
                        nMonth -= (int)m_fXValInterval;
                        if (nMonth >= 0)
                        {
                            m_objXAxisMinValue = dtMinVal.AddMinutes(-m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddMinutes(-m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow9:
                        nMonth = dtMinVal.Second;
                        nMonth -= (int)m_fXValInterval;
                        if (nMonth >= 0)
                        {
                            m_objXAxisMinValue = dtMinVal.AddSeconds(-m_fXValInterval);
                            m_objXAxisMaxValue = dtMaxVal.AddSeconds(-m_fXValInterval);
                        }
                        break;
                    case enmTrendCategory.Number_10Pow10:
                        m_objXAxisMinValue = dtMinVal.AddMilliseconds(-m_fXValInterval);
                        m_objXAxisMaxValue = dtMaxVal.AddMilliseconds(-m_fXValInterval);
                        break;
                }
            }
            catch(Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "MoveRight", ex, enmExceptionType.Exception, "Help");
            }
            // Repaints even when the shift was refused.
            UpdateTrend();
        }       

        /// <summary>
        /// to change the Cursor
        /// </summary>
        /// <param name="strFilePath">sring</param>
        private void ChangeCursor(string strFilePath)
        {            
            try
            {
                // Loads the bitmap and turns its icon handle into a cursor; a missing file throws,
                // is reported, and the current cursor stays.
                Bitmap btmpNewCursor = new Bitmap(strFilePath);
#pragma warning disable 618
                IntPtr pIconCursor = btmpNewCursor.GetHicon();
#pragma warning restore 618
                this.Cursor = new Cursor (pIconCursor);
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "ChangeCursor", "Image file not found" + err , enmExceptionType.Exception, "Help");
            }
        }

        /// <summary>
        /// To set the cursor
        /// </summary>
        private void SetCursor()
        {
            try
            {
                // The cursor follows the mode: a hand for Move, the zoom bitmaps for the zoom
                // modes and the default otherwise; the buttons' MouseLeave handlers call this to
                // bring back the mode cursor after hovering.
                if (m_TrendDisplayMode == TrendDisplayMode.Move)
                {
                    this.Cursor = Cursors.Hand;
                }
                else if (m_TrendDisplayMode == TrendDisplayMode.ZoomIn)
                {
                    ChangeCursor(m_ImagePath + "zoom_in.bmp");
                }
                else if (m_TrendDisplayMode == TrendDisplayMode.ZoomOut)
                {
                    ChangeCursor(m_ImagePath + "zoom_out.bmp");
                }
                else 
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "SetCursor", "Image file not found" + err, enmExceptionType.Exception, "Help");
            }
        }

        #endregion

        #region rooms for improvement

        /// <summary>
        /// to initialize the class variables
        /// </summary>
        private void InitiallizeClassVariables()
        {
            m_bShowXAxis = true;
            m_bShowYAxis = true;
            // m_fDistanceLeft is a 20-pixel margin: GetPoints keeps the Y maximum this far below
            // the top, and CalculateIntervals subtracts it from the usable width and height.
            m_fDistanceLeft = 20.0f;

            // The ranges start inverted, with each maximum at float.MinValue and each minimum at
            // float.MaxValue, so the first data value replaces both ends.
            m_objXAxisMaxValue = float.MinValue;
            m_objYAxisMaxValue = float.MinValue;

            m_objXAxisMinValue = float.MaxValue;
            m_objYAxisMinValue = float.MaxValue;
            
            m_strZoomDirection = string.Empty;
            m_bDefaultCategory = false;
            m_bSetDefaults = false;
            m_nZoomFactor = 0;

            // The mode panel stays hidden until the mouse comes near the top-left corner while
            // items are present, as TrendDisplay_MouseMove decides.
            panelModes.Visible = false;            
            m_bShowGrid = true;
            m_bShowTable = false;
            // Asks the next paint that has items to record the original zoom state.
            m_bSaveOriginalState = true;

            // A DateTime X axis gets date seeds instead: a far-future minimum and a far-past
            // maximum.
            if (m_XTrendCategory == enmTrendCategory.DateTime)
            {
                m_objXAxisMinValue = new DateTime(9998, 12, 31);
                m_objXAxisMaxValue = new DateTime(1000, 1, 1);
            }
            m_lstTrendInfo = new List<TrendInfo>();
            // The grid is created hidden and added to this control; DisplayDataGrid later sizes it
            // and shows it below the graph.
            m_dgView = new DataGridView();
            m_dgView.Visible = false;
            
            Controls.Add(m_dgView);
            // The configure button sits in the top-left corner with the mode panel directly to its
            // right.
            btnConfigure.Location = new Point(0, 0);
            panelModes.Location = new Point(btnConfigure.Width, 0);            

            //To set up the default Mode
            m_TrendDisplayMode = TrendDisplayMode.Normal;
            // Reads tooltip texts from m_objRM, which therefore has to be set before Initialize.
            SetButtonToolTip();
        }

        /// <summary>
        /// Mode in Trend display
        /// </summary>
        public enum TrendDisplayMode
        { 
            /// <summary>
            /// In Normal mode a click reads point values while the table is shown; ZoomIn and
            /// ZoomOut make a click zoom, and Move makes a horizontal drag scroll the X range.
            /// </summary>
            Normal,
            ZoomIn,
            ZoomOut,
            Move
        }

        /// <summary>
        /// to InitializeStyles
        /// </summary>
        private void InitializeStyles()
        {
            // Black is the background the white text and axes are drawn against.
            BackColor = Color.Black;
            // Double buffering together with user painting and all painting in WM_PAINT avoids
            // flicker when OnPaint redraws the whole graph.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.DoubleBuffered = true;
            // Dock Fill sizes the control to its parent's client area, so its width and height
            // follow the parent.
            this.Dock = DockStyle.Fill;
            // Repaints on every resize, because the grid, ticks and intervals are all derived from
            // Width and Height during paint.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.Anchor = AnchorStyles.Left | AnchorStyles.Top;
        }

        #region EventHandlers

        /// <summary>
        /// to handle Original State
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOriginalState_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            m_TrendDisplayMode = TrendDisplayMode.Normal;
            // Only the grid is hidden; m_bShowTable keeps its value, so the next paint with the
            // table flag on and items present shows the grid again through DisplayDataGrid.
            m_dgView.Visible = false;
            // Restores the X state recorded by SaveOriginalState and clears the zoom history, so
            // ZoomOut and the click handler start over.
            m_objXAxisMaxValue = m_objXInitMax;
            m_objXAxisMinValue = m_objXInitMin;
            m_fXValInterval = m_fXInitInterval;
            m_XTrendCategory = m_InitTrendCategory;
            m_nZoomFactor = 0;
            m_strZoomDirection = string.Empty;            
            UpdateTrend();            
        }

        /// <summary>
        /// To handle ZoomIn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking the active mode's button again returns to Normal; the cursor is put
                // right afterwards by the button's MouseLeave handler through SetCursor.
                if (m_TrendDisplayMode == TrendDisplayMode.ZoomIn)
                {
                    m_TrendDisplayMode = TrendDisplayMode.Normal;
                }
                else
                {
                    m_TrendDisplayMode = TrendDisplayMode.ZoomIn;                    
                    ChangeCursor(m_ImagePath + "zoom_in.bmp");
                }
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "btnZoomIn_click", "Image file not found" + err,enmExceptionType.Exception , "Help");
            }
        }

        /// <summary>
        /// To handle zoomOut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Same toggle as the zoom-in button, for the zoom-out mode.
                if (m_TrendDisplayMode == TrendDisplayMode.ZoomOut)
                {
                    m_TrendDisplayMode = TrendDisplayMode.Normal;
                }
                else
                {
                    m_TrendDisplayMode = TrendDisplayMode.ZoomOut;                    
                    ChangeCursor(m_ImagePath + "zoom_out.bmp");
                }
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, "btnZoomOut_Click", "Image file not found" + err,enmExceptionType.Exception , "Help");
            }
        }

        /// <summary>
        /// To handle HandMode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHandMode_Click(object sender, EventArgs e)
        {
            if (m_TrendDisplayMode == TrendDisplayMode.Move)
            {
                m_TrendDisplayMode = TrendDisplayMode.Normal;                
            }
            else
            {
                m_TrendDisplayMode = TrendDisplayMode.Move;
            }
            // The hand cursor is set whichever way the mode changed; SetCursor on leaving the
            // button then sets the cursor that matches the mode.
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// To Handle ViewGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewGrid_Click(object sender, EventArgs e)
        {
            // Toggles the table; showing it lays the grid out at once, hiding it only hides the
            // grid, and the repaint then gives the graph the new height.
            if(m_bShowTable)
            {
                m_bShowTable = false;
            }
            else
            {
                m_bShowTable = true;
            }
            if (m_bShowTable)
            {
                DisplayDataGrid();
            }
            else
            {
                m_dgView.Visible = false;
            }
            UpdateTrend();
        }

        /// <summary>
        /// To HandleConfigure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfigure_Click(object sender, EventArgs e)
        {
            // The button hides itself until the next mouse movement over the control shows it
            // again.
            btnConfigure.Visible = false;
            // Opens configuration through the plug-in reached from the infrastructure's plug-in
            // manager and container, passing this control as the sender; m_objIToolInfra must have
            // been set by Connect.
            IPlugin iPlugin = m_objIToolInfra.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
            iPlugin.MenuEventHandler(this, null);
        }

        /// <summary>
        /// To handle MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOriginalState_MouseEnter(object sender, EventArgs e)
        {
            // Hovering any toolbar button shows the default cursor; the matching MouseLeave
            // handler calls SetCursor to bring back the mode cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOriginalState_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }        

        /// <summary>
        /// To handle MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomIn_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomIn_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }

        /// <summary>
        /// To handle MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomOut_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZoomOut_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }

        /// <summary>
        /// To handle MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHandMode_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHandMode_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }

        /// <summary>
        /// To handle MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewGrid_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewGrid_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }

        /// <summary>
        /// To handle configureView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfigure_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// To handle MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfigure_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
        }

        /// <summary>
        /// To set the mouse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrendDisplay_MouseClick(object sender, MouseEventArgs e)
        {
            // In Normal mode with the table shown a click reads values; otherwise the zoom modes
            // act on it and the control repaints afterwards.
            if (m_bShowTable && m_TrendDisplayMode == TrendDisplayMode.Normal)
            {
                FindPointValue(e.X, e.Y);
            }
            else
            {
                if (m_TrendDisplayMode == TrendDisplayMode.ZoomIn)
                {
                    // The click's x alone chooses the zoom window; its y is not used.
                    ZoomIn(e.X);
                }
                if (m_TrendDisplayMode == TrendDisplayMode.ZoomOut)
                {

                    // Numeric zoom-out needs a recorded zoom-in direction; with none, the click
                    // does not zoom out.
                    if (m_XTrendCategory == enmTrendCategory.Number)
                    {
                        if (!string.IsNullOrEmpty(m_strZoomDirection))
                        {
                            ZoomOut();
                        }
                    }
                    else
                    {
                        // For date units the last zoom step goes straight back to the saved
                        // original state instead of through ZoomOut, and returns after its own
                        // repaint.
                        if (m_nZoomFactor == 1)
                        {
                            DrawOriginalGraph();
                            m_nZoomFactor = m_nZoomFactor - 1;
                            UpdateTrend();
                            return;
                        }
                        else if (m_nZoomFactor > 1)
                        {
                            ZoomOut();
                        }
                    }
                }
                // Repaints after every click that does not read values, including clicks in Normal
                // or Move mode.
                UpdateTrend();
            }
        }

        /// <summary>
        /// To set the mouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrendDisplay_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag is measured only along x between MouseDown and MouseUp, and it scrolls only
            // in Move mode.
            m_nXMouseUp = e.X;
            if (m_TrendDisplayMode == TrendDisplayMode.Move)
            {
                ScrollGraph();
            }
        }

        /// <summary>
        /// To set the Mouse Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrendDisplay_MouseDown(object sender, MouseEventArgs e)
        {          
            // Recorded on every press, whatever the mode, for ScrollGraph to compare with the
            // release.
            m_nXMouseDown = e.X;
        }

        /// <summary>
        /// to set the TrendDisplay Mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrendDisplay_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_htTrendItems != null)
            {
                if (m_htTrendItems.Count > 0)
                {
                    // With items present, the toolbar shows while the pointer is within 200 pixels
                    // of the top-left corner in both directions and hides elsewhere.
                    if (e.X < 200 && e.Y < 200)
                    {
                        panelModes.Visible = true;
                        btnConfigure.Visible = true;
                    }
                    else
                    {
                        panelModes.Visible = false;
                        btnConfigure.Visible = false;
                    }
                }
                else
                {
                    // With no items the mode panel is hidden but the configure button is shown.
                    panelModes.Visible = false;
                    btnConfigure.Visible = true;
                }
            }
        }

        #endregion
        #endregion
    }
}
