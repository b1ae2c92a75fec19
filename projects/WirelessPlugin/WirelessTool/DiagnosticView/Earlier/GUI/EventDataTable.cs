/*
 * Holds one row of event data as five plain properties, each a getter and setter over its own
 * private field, with no checks or conversions.
 */
using System;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    public class EventDataTable
    {
        private int serialNumber;
        /// <summary>
        /// String fields stay null until set, so an unfilled row yields null rather than empty
        /// text.
        /// </summary>
        private string eventName;
        /// <summary>
        /// Starts at the DateTime default, which equals DateTime.MinValue, until assigned.
        /// </summary>
        private DateTime eventTime;
        /// <summary>
        /// Stored as text and independent of the integer serialNumber, so the two can differ.
        /// </summary>
        private string eventSerialNumber;
        private string eventDetails;
        public int SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }
        public DateTime EventTime
        {
            get { return eventTime; }
            set { eventTime = value; }
        }
        public string EventSerialNumber
        {
            get { return eventSerialNumber; }
            set { eventSerialNumber = value; }
        }
        public string EventDetails
        {
            get { return eventDetails; }
            set { eventDetails = value; }
        }
    }
}
