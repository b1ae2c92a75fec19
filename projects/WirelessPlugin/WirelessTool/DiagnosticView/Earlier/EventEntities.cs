using System;
using System.Collections.Generic;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Class to hold the event data
    /// </summary>
    public class EventEntities
    {
        /// <summary>
        /// Event ID
        /// </summary>
        public string EventId
        {
            // EventId and EventName start as empty strings, not null, though either setter accepts
            // null.
            get { return eventId; }
            set { eventId = value; }
        }

        /// <summary>
        /// Name of the event
        /// </summary>
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        /// <summary>
        /// Time stamp of the event
        /// </summary>
        public DateTime TimeStamp
        {
            // Stays DateTime.MinValue until a time is assigned.
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// List of key and value pair , which will describle the event
        /// </summary>
        public Dictionary<string, string> Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        /// <summary>
        /// Event ID
        /// </summary>
        private string eventId = string.Empty;

        /// <summary>
        /// Name of the event
        /// </summary>
        private string eventName = string.Empty;

        /// <summary>
        /// Time stamp of the event
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;

        /// <summary>
        /// List of key and value pair , which will describle the event
        /// </summary>
        private Dictionary<string, string> fields = new Dictionary<string, string>();



        /// <summary>
        /// Empty Constructor
        /// </summary>
        public EventEntities()
        {
        }

        /// <summary>
        /// Constructor to class
        /// </summary>
        /// <param name="sEventId">Event ID</param>
        /// <param name="sEventName">Name of the event</param>
        /// <param name="sEventDesc">Description of the event</param>
        /// <param name="dtTimeStamp">Time stamp of the event</param>
        /// <param name="iPacketLength">Length of the packets in the event</param>
        public EventEntities(string sEventId, string sEventName, string sEventDesc, DateTime dtTimeStamp,
                                  int iPacketLength)
        {
            // Fields starts empty here and is filled through AddField.
            EventId = sEventId;
            EventName = sEventName;
            TimeStamp = dtTimeStamp;
        }

        /// <summary>
        /// To add a field to the event field collection
        /// </summary>
        /// <param name="sName">Name of the field</param>
        /// <param name="sValue">Value of the field</param>
        public void AddField(string sName, string sValue)
        {
            // Null or empty values are stored as NOT_DEFINED, so a field added here never has an
            // empty value.
            if (string.IsNullOrEmpty(sValue))
            {
                sValue = ControlStrings.NOT_DEFINED;
            }
            // The first value added for a name is kept, and later calls with the same name are
            // ignored instead of throwing as Dictionary.Add would. A null name throws from
            // ContainsKey.
            if (!Fields.ContainsKey(sName))
            {
                Fields.Add(sName, sValue);
            }
        }
    }
}
