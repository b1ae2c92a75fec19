using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Holds one trend line's appearance and data; nothing here validates or links the path, the
    /// point list and Max, so callers keep them consistent.
    /// </summary>
    public class TrendItem
    {

        #region Data

        private string m_strID;
        private string m_strDisplayName;
        private ushort m_nThickness;
        private Color m_Color;
        private bool m_bVisible;
        private System.Drawing.Drawing2D.GraphicsPath m_arrCoordinates;
        private List<TrendItemPoint> m_lstDataPoints;
        private string m_strMax;

        public float m_fYPoint;
        #endregion
        #region Auxiliaries

        /// <summary>
        /// The method of initialization of data of trend lines.
        /// </summary>
        public void Initialize()
        {
            // Defaults apply whenever a constructor leaves a field unset: thickness 2, white,
            // visible, empty path and empty point list.
            m_nThickness = 2;
            m_Color = Color.White;
            m_bVisible = true;
            // A fresh path per item, so lines never share geometry; it holds GDI+ resources and is
            // never disposed here.
            m_arrCoordinates = new System.Drawing.Drawing2D.GraphicsPath();
            // Starts empty rather than null, so callers can add points without a null check.
            m_lstDataPoints = new List<TrendItemPoint>();
        }

        #endregion
        #region Constructors

        /// <summary>
        /// The constructor of trend line.
        /// An initialization by identifier.
        /// </summary>
        /// <param name="pstrLineID">The identifier.</param>
        public TrendItem(string pstrLineID)
        {
            // Must run before the assignments below, because Initialize resets colour, visibility
            // and thickness and would overwrite values set earlier.
            this.Initialize();

            // Display name and Max stay null after this constructor.
            m_strID = pstrLineID;
        }

        /// <summary>
        /// The constructor of trend line.
        /// An initialization by identifier and user name.
        /// </summary>
        /// <param name="pstrLineID">The identifier.</param>
        /// <param name="pstrDisplayName">The user name.</param>
        public TrendItem(string pstrLineID, string pstrDisplayName)
        {
            this.Initialize();

            m_strID = pstrLineID;
            m_strDisplayName = pstrDisplayName;
        }

        /// <summary>
        /// The constructor of trend line.
        /// An initialization by identifier, user name and color.
        /// </summary>
        /// <param name="pstrLineID">The identifier.</param>
        /// <param name="pstrDisplayName">The user name.</param>
        /// <param name="pclrLineColor">The color.</param>
        public TrendItem(string pstrLineID, string pstrDisplayName, Color pclrLineColor)
        {
            // Overrides the white default; a default Color value here would give an empty colour,
            // not white.
            this.Initialize();

            m_strID = pstrLineID;
            m_strDisplayName = pstrDisplayName;
            m_Color = pclrLineColor;
        }

        /// <summary>
        /// The constructor of trend line.
        /// An initialization by identifier, user name, color and 
        /// visibility.
        /// </summary>
        /// <param name="pstrLineID">The identifier</param>
        /// <param name="pstrDisplayName">The user name.</param>
        /// <param name="pclrLineColor">The color.</param>
        /// <param name="pbVisible">The visibility.</param>
        public TrendItem(string pstrLineID,
                        string pstrDisplayName,
                        Color pclrLineColor,
                        bool pbVisible)
        {
            this.Initialize();

            m_strID = pstrLineID;
            m_strDisplayName = pstrDisplayName;
            m_Color = pclrLineColor;
            m_bVisible = pbVisible;
        }

        /// <summary>
        /// The constructor of trend line.
        /// An initialization by identifier, user name, color, visibility
        /// and thickness.
        /// </summary>
        /// <param name="pstrLineID">The identifier.</param>
        /// <param name="pstrDisplayName">The user name.</param>
        /// <param name="pclrLineColor">The color.</param>
        /// <param name="pbVisible">The visibility.</param>
        /// <param name="pnThickness">The thickness.</param>
        public TrendItem(string pstrLineID,
                        string pstrDisplayName,
                        Color pclrLineColor,
                        bool pbVisible,
                        ushort pnThickness)
        {
            // Thickness 0 is accepted as given and not replaced by the default of 2.
            this.Initialize();

            m_strID = pstrLineID;
            m_strDisplayName = pstrDisplayName;
            m_Color = pclrLineColor;
            m_bVisible = pbVisible;
            m_nThickness = pnThickness;
        }
        #endregion
        #region Properties

        public ushort Thickness
        {
            get { return m_nThickness; }
            set { m_nThickness = value; }
        }
        public Color TrendItemColor
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
        public bool ShowTrendItem
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public string DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }
        public string ID
        {
            get { return m_strID; }
            set { m_strID = value; }
        }
        /// <summary>
        /// Replacing the path drops the old one without disposing it; the getter returns the live
        /// instance, so changes by callers affect this item directly.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath Points
        {
            get { return m_arrCoordinates; }
            set { m_arrCoordinates = value; }
        }

        /// <summary>
        /// The setter accepts null, after which callers that add points would throw.
        /// </summary>
        public System.Collections.Generic.List<TrendItemPoint> DataPoints
        {
            get { return m_lstDataPoints; }
            set { m_lstDataPoints = value; }
        }

        /// <summary>
        /// Kept as text, so comparing it with point values needs parsing by the caller.
        /// </summary>
        public string Max
        {
            get { return m_strMax; }
            set { m_strMax = value; }
        }
        #endregion
    }
}
