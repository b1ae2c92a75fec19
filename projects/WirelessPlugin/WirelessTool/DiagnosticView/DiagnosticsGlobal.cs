/*
 * Defines small data holders for the diagnostic view: an event record with a name-to-value field
 * map, an event command's name field, other fields and raw bytes, and the drawing parameters of a
 * connection line. ConnectionArgs starts from fixed defaults. GetDefaultString writes those values
 * in the same '|'-separated layout that ConnectionHelper.GetConnectionPropertyString produces and
 * ConnectionHelper.GetConnectionArgs reads back. Event fields are added through AddField, which
 * keeps the first value stored for a name and never overwrites it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Honeywell.WirelessTool.WirelessInterfaces;
using PlanningEditor.DrawLib.Globals;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;

namespace Honeywell.WirelessTool.DiagnosticView
{
    #region class EventEntities
    /// <summary>
    /// The properties are backed by initialised fields, so a new instance has an empty id and name,
    /// a DateTime.MinValue time stamp and an empty, non-null Fields map.
    /// </summary>
    public class EventEntities
    {
        #region Constructor
        /// <summary>
        /// Initializes an instance of <c>EventEntities</c>
        /// </summary>
        public EventEntities()
        {

        }
        /// <summary>
        /// Initializes an instance of <c>EventEntities</c>
        /// </summary>
        /// <param name="sEventId"></param>
        /// <param name="sEventName"></param>
        /// <param name="sEventDesc"></param>
        /// <param name="dtTimeStamp"></param>
        /// <param name="iPacketLength"></param>
        public EventEntities(string sEventId, string sEventName, string sEventDesc, DateTime dtTimeStamp, int iPacketLength)
        {
            this.EventId = sEventId;
            this.EventName = sEventName;
            this.TimeStamp = dtTimeStamp;
        }
        #endregion

        #region Properties

        public string EventId
        {
            get { return eventId; }
            set { eventId = value; }
        }

        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

       
        public Dictionary<string, string> Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        #endregion

        private string eventId = string.Empty;
        private string eventName = string.Empty;
        private DateTime timeStamp = DateTime.MinValue;
        private Dictionary<string, string> fields = new Dictionary<string, string>();

        #region Public Methods

        /// <summary>
        /// The first value for a name wins and later calls with that name are ignored. Example:
        /// AddField("A","1") then AddField("A","2") leaves "1", while AddField("B","") stores
        /// ControlStrings.NOT_DEFINED in place of the empty value.
        /// </summary>
        public void AddField(string sName, string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                sValue = Honeywell.WirelessTool.DiagnosticView.Presentation.ControlStrings.NOT_DEFINED;
            }
            if (!this.Fields.ContainsKey(sName))
            {
                this.Fields.Add(sName, sValue);
            }
        }

        #endregion
    }
    #endregion


    #region class EventCommandXMLFields
    /// <summary>
    /// OtherFields starts as an empty list, so callers can add to it without a null check unless
    /// the setter has replaced it.
    /// </summary>
    public class EventCommandXMLFields
    {
        private string strNameField;
        private List<string> strOtherFields = new List<string>();
        public string NameField
        {
            get
            {
                return strNameField;
            }
            set
            {
                strNameField = value;
            }
        }

        public List<string> OtherFields
        {
            get
            {
                return strOtherFields;
            }
            set
            {
                strOtherFields = value;
            }
        }
    }
    #endregion

    #region class EventCommandContent
    /// <summary>
    /// Both fields start null until the caller assigns the parsed fields and the raw bytes.
    /// </summary>
    public class EventCommandContent
    {
        public EventCommandXMLFields objEventCommandXMLFields;
        public byte[] bytearr;
    }
    #endregion


    /// <summary>
    /// Class to store connection parameters.
    /// </summary>
    public class ConnectionArgs
    {
        /// <summary>
        /// Line style of the connection to draw.
        /// </summary>
        public System.Windows.Media.DashStyle LineStyle { get; set; }

        /// <summary>
        /// Line thickness of the connection to draw.
        /// </summary>
        public int LineThickness { get; set; }

        /// <summary>
        /// Color of the connection to draw.
        /// </summary>
        public System.Windows.Media.Color Color { get; set; }

        /// <summary>
        /// Arrow style of the connection to draw. Default is 'Unidirectional'.
        /// </summary>
        public ArrowStyles ArrowStyle { get; set; }

        /// <summary>
        /// Arrow alignment of the connection to draw. Default is 'End'.
        /// </summary>
        public ArrowAlignment ArrowAlignment { get; set; }

        /// <summary>
        /// Constructor to intialize the values to default.
        /// </summary>
        public ConnectionArgs()
        {
            // GetConnectionArgs starts from a new ConnectionArgs, so these defaults are also what
            // it returns for any part of the string it cannot parse.
            LineStyle = System.Windows.Media.DashStyles.Solid;
            LineThickness = 1;
            Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD3D3D3"); //Light gray color.
            ArrowStyle = ArrowStyles.Unidirectional;
            ArrowAlignment = ArrowAlignment.End;
        }

        /// <summary>
        /// method to get default empty String
        /// </summary>
        /// <returns></returns>
        public String GetDefaultString()
        {
            // Produces the same text as ConnectionHelper.GetConnectionPropertyString for this
            // object. With the defaults it gives
            // "LineStyles!0,1,Solid,1,#FFD3D3D3|ArrowStyles!0,1,Unidirectional,End|ArrowWidth!5".
            StringBuilder propertyString = new StringBuilder();
            propertyString.Append("LineStyles!0,1,");
            // The lookup is keyed by the five stock DashStyles instances, so any other DashStyle
            // throws KeyNotFoundException here.
            propertyString.Append(ConnectionHelper.GetDashStyleString(LineStyle));
            propertyString.Append(",");
            propertyString.Append(LineThickness);
            propertyString.Append(",");
            propertyString.Append(Color.ToString());
            propertyString.Append("|ArrowStyles!0,1,");
            propertyString.Append(ArrowStyle.ToString());
            propertyString.Append(",");
            propertyString.Append(ArrowAlignment.ToString());
            // GetConnectionArgs only checks that a third '|' part is present and does not read its
            // value.
            propertyString.Append("|ArrowWidth!5");

            return propertyString.ToString();
        }
    }
}
