/*
 * Builds a table from integer event codes to text when an EventMapManager is constructed, reading
 * Config/EventMap.xml under the application's startup folder, and then answers lookups against
 * that table. Entries load only if the Language attribute of EventMap/Region matches the current
 * thread's UI culture name. Otherwise the table stays empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public class EventMapManager
    {
        private Dictionary<int, string> m_dctEventList = new Dictionary<int, string>();
        /// <summary>
        /// Kept as a field because GetAttribute queries the document after ReadEventMapFile loads
        /// it.
        /// </summary>
        private XmlDocument xmldoc = new XmlDocument();

        public EventMapManager()
        {
            string filename = System.Windows.Forms.Application.StartupPath + "/Config/EventMap.xml";
            ReadEventMapFile(filename);
        }

        public int EventCount
        {
            get { return m_dctEventList.Count; }
        }

        public Dictionary<int, string>.KeyCollection EventCodes
        {
            get { return m_dctEventList.Keys; }
        }
        /// <summary>
        /// An unknown code yields String.Empty instead of the KeyNotFoundException that the
        /// dictionary indexer would throw.
        /// </summary>
        public string this[int code]
        {
            get
            {
                string strEvent = String.Empty;

                if (m_dctEventList.ContainsKey(code))
                {
                    strEvent = m_dctEventList[code];
                }
                return strEvent;
            }
        }

        public bool ContainEvent(int code)
        {
            return m_dctEventList.ContainsKey(code);
        }
        private void ReadEventMapFile(string filename)
        {
            // Any exception ends loading silently, so entries added before the failure stay in the
            // table.
            try
            {
                if (System.IO.File.Exists(filename))
                {
                    // With no resolver, Load does not fetch external resources such as DTDs.
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(filename);

                    // The match is an exact, case-sensitive string comparison. For example,
                    // "en-US" in the file does not match a culture named "en-us".
                    if (GetAttribute(EventMapConstants.Langauge, EventMapConstants.Region).
                        Equals(Thread.CurrentThread.CurrentUICulture.Name))
                    {
                        string strPath = String.Format("{0}/{1}/{2}", EventMapConstants.EventMap, EventMapConstants.Region, EventMapConstants.Event);
                        XmlNodeList eventList = xmldoc.SelectNodes(strPath);

                        if (eventList != null && eventList.Count > 0)
                        {
                            foreach (XmlNode node in eventList)
                            {
                                // Code and text are taken by position: the first child is the code
                                // and the second is the text. An Event with fewer than two
                                // children is skipped.
                                if (node.HasChildNodes && node.ChildNodes.Count > 1)
                                {
                                    string strCode = node.ChildNodes[0].InnerText;
                                    string strValue = node.ChildNodes[1].InnerText;

                                    int code = -1;

                                    // A code that fails integer parsing is skipped. For a
                                    // duplicate code, the first entry wins.
                                    if (int.TryParse(strCode, out code))
                                    {
                                        if (!m_dctEventList.ContainsKey(code))
                                        {
                                            m_dctEventList.Add(code, strValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private string GetAttribute(string attribute, params string[] tags)
        {
            string strAttr = string.Empty;

            try
            {
                string strPath = EventMapConstants.EventMap;

                foreach (string tag in tags)
                {
                    strPath += EventMapConstants.Char + tag;
                }

                // If the path matches no node, the null cast throws. The catch then leaves the
                // result as String.Empty.
                strAttr = ((XmlElement)xmldoc.SelectSingleNode(strPath)).Attributes[attribute].Value;
            }
            catch (Exception)
            {
            }
            return strAttr;
        }
    }

    /// <summary>
    /// Element and attribute names, plus the separator used to join them into XPath paths.
    /// </summary>
    class EventMapConstants
    {
        public const string Region = "Region";
        public const string Langauge = "Language";
        public const string EventMap = "EventMap";
        public const string Event = "Event";
        public const string Code = "Code";
        public const string Value = "Value";
        public const string Char = "/";
    }
}
