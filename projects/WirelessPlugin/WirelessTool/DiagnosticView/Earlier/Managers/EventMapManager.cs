/*
 * Loads a table that maps event codes to event names from Config\EventMap.xml under the
 * application folder, then serves read-only lookups. Loading happens once, in the constructor.
 * GetAttribute reads the Language attribute of the Region element, and events are read only when
 * that value equals the current UI culture name, so a file for another language leaves the table
 * empty. Lookups go through the count, the key collection, a containment check and an indexer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using System.Windows.Forms;
using System.Threading;

namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    public class EventMapManager
    {
        /// <summary>
        /// Holds one name per code. Nothing in this class changes it after the constructor has run.
        /// </summary>
        private Dictionary<int, string> m_dctEventList = new Dictionary<int, string>();
        XmlDocument xmldoc = new XmlDocument();
        
        public EventMapManager()
        {
            //The first step would be to read the EventMap file and construct the map file
            string filename = Application.StartupPath + @"\Config\EventMap.xml";
            ReadEventMapFile(filename);
        }

        public int EventCount
        {
            get
            {
                return m_dctEventList.Count;
            }
        }

        public Dictionary<int, string>.KeyCollection EventCodes
        {
            get
            {
                return m_dctEventList.Keys;
            }
        }

        /// <summary>
        /// Unknown codes give an empty string instead of throwing. Callers cannot tell a missing
        /// code from an event whose name is empty, so ContainEvent is the way to check whether a
        /// code exists.
        /// </summary>
        public string this[int code]
        {
            get
            {
                string value = string.Empty;

                if (m_dctEventList.ContainsKey(code))
                    value = m_dctEventList[code];

                return value;
            }
        }

        public bool ContainEvent(int code)
        {
            return m_dctEventList.ContainsKey(code);
        }

        private void ReadEventMapFile(string filename)
        {
            // Any load or parse error is swallowed, and whatever entries were added before the
            // error are kept.
            try
            {
                // A missing file is not an error; the table simply stays empty.
                if (File.Exists(filename))
                {
                    xmldoc.Load(filename);

                    //Check the language specified
                    string attributeLang = GetAttribute(EventMapConstants.Langauge, EventMapConstants.Region);
                    
                    //Only if the language attribute is equal to the current culture the events will be read
                    if (attributeLang.Equals(Thread.CurrentThread.CurrentUICulture.Name))
                    {
                        // The path becomes "EventMap/Region/Event", which matches every Event
                        // element under every Region.
                        string path = EventMapConstants.EventMap + EventMapConstants.Char + EventMapConstants.Region + EventMapConstants.Char + EventMapConstants.Event;
                        
                        //First parse all the event tags
                        XmlNodeList lstEventNodes = xmldoc.SelectNodes(path);
                        if (lstEventNodes != null && lstEventNodes.Count > 0)
                        {
                            string strEventCode, strEventName;
                            int eventCode;


                            foreach (XmlNode currentEvent in lstEventNodes)
                            {
                                // An Event needs at least two child nodes: the first holds the
                                // code text and the second holds the name. Extra children are
                                // ignored, and nodes with fewer than two are skipped.
                                if (currentEvent.HasChildNodes && currentEvent.ChildNodes.Count>1)
                                {
                                    strEventCode = currentEvent.ChildNodes[0].InnerText;
                                    strEventName = currentEvent.ChildNodes[1].InnerText;
                                    eventCode = -1;

                                    // Codes that are not integers, such as "12a", are skipped. For
                                    // a repeated code, the first name read is kept.
                                    if (Int32.TryParse(strEventCode, out eventCode))
                                    {
                                        if (!m_dctEventList.ContainsKey(eventCode))
                                        {
                                            m_dctEventList.Add(eventCode, strEventName);
                                        }
                                    }                                    
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the XPath by joining EventMap and each tag with "/". For example,
        /// GetAttribute("Language", "Region") reads the Language attribute of the first
        /// EventMap/Region element. A missing element or attribute throws inside the try and yields
        /// an empty string.
        /// </summary>
        private string GetAttribute(string attribute, params string[] tags)
        {
            string value = string.Empty;
            try
            {
                string path = EventMapConstants.EventMap;
                foreach (string tag in tags)
                {
                    path = path + EventMapConstants.Char + tag;
                }

                XmlElement xBase = (XmlElement)xmldoc.SelectSingleNode(path);

                value = xBase.Attributes[attribute].Value;
            }
            catch { }

            return value;
        }
    }

    /// <summary>
    /// Element and attribute names used in the event map XML; Char is the separator between XPath
    /// steps.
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
