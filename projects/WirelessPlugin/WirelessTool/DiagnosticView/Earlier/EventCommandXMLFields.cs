/*
 * Holds one name string and a list of other field strings; the list starts empty, so callers can
 * add to it without creating one, though the setter accepts null.
 */
using System.Collections.Generic;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public class EventCommandXMLFields
    {
        private string strNameField;
        public string NameField
        {
            get { return this.strNameField; }
            set { this.strNameField = value; }
        }

        private List<string> strOtherFields = new List<string>();

        public List<string> OtherFields
        {
            get { return this.strOtherFields; }
            set { this.strOtherFields = value; }
        }

        public EventCommandXMLFields()
        {
           
        }
    }
}
