using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.DiagnosticView.HelperClasses;
using Honeywell.WirelessTool.DiagnosticView.Managers;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Xml;
using ALTASLib;


namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    /// <summary>
    /// This class parses the response bytearrays,converts it to fieldsets depending on the datatype 
    /// which takes to EventParser class,takes back and returns the result.
    /// </summary>
    public class EventManager
    {
        /// <summary>
        /// Contains the event definitions loaded from the definitions file.
        /// </summary>
        private XmlDocument m_xmlDocument;
        /// <summary>
        /// Loaded on first use from the working directory; a missing or malformed file throws out
        /// of every caller, and a successful load is kept for the life of this instance.
        /// </summary>
        private XmlDocument m_XmlDocument
        {
            get
            {
                if (m_xmlDocument == null)
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load("EventManagment.xml");
                    m_xmlDocument = xmlDocument;
                }
                return m_xmlDocument;
            }
        }
        /// <summary>
        /// This reads list of event command contents and returns list of events entities.
        /// </summary>
        /// <param name="lstEventCommandContent">parameter of the type List of EventCommandContent</param>
        /// <returns>List of EventEntities</returns>
        private List<EventEntities> GetEventsDisplayInfo(List<EventCommandContent> lstEventCommandContent)
        {
            // Records are processed in input order, and any record that throws while parsing is
            // dropped without notice, so the result can be shorter than the input.
            List<EventEntities> lstEventEntities = new List<EventEntities>();
            EventEntities eventEntityInfo;
            EventParser event_parser_obj;
            foreach (EventCommandContent objEventCommandContent in lstEventCommandContent)
            {
                // A record needs the command byte plus at least eight more bytes, because the last
                // seven hold the timestamp. A malformed record ends the whole batch, unlike a
                // parse failure, which only skips that record.
                if (objEventCommandContent != null && objEventCommandContent.objEventCommandXMLFields != null && objEventCommandContent.bytearr != null &&
                    objEventCommandContent.bytearr.Length > 8)
                {
                    try
                    {
                        event_parser_obj = new EventParser(objEventCommandContent);
                        // The first byte is the command id that selects the field layout and any
                        // special handling.
                        eventEntityInfo = event_parser_obj.GetEventEntity((int)Int16.Parse(objEventCommandContent.bytearr[0].ToString()));
                        // A name starting with "@" is a placeholder, so the name set by a range
                        // header value during parsing is kept instead.
                        if (!objEventCommandContent.objEventCommandXMLFields.NameField.StartsWith("@"))
                        {
                            eventEntityInfo.EventName = objEventCommandContent.objEventCommandXMLFields.NameField;
                        }
                        if (string.IsNullOrEmpty(eventEntityInfo.EventName))
                        {
                            eventEntityInfo.EventName = ControlStrings.NOT_DEFINED;
                        }
                        // The timestamp is set after parsing, so fields the parser builds cannot
                        // see it.
                        eventEntityInfo.TimeStamp = GetDateTime(objEventCommandContent.bytearr);
                        lstEventEntities.Add(eventEntityInfo);
                    }
                    catch
                    { }
                }
                else
                {
                    throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                }
            }
            return lstEventEntities;
        }
        /// <summary>
        /// This reads given bytearr and returns the datetime value.
        /// </summary>
        /// <param name="bytearr">parameter of the type array of bytes</param>
        /// <returns>parameters of the type datetime</returns>
        public DateTime GetDateTime(byte[] bytearr)
        {
            try
            {
                // The timestamp is read from the end of the record: the last two bytes are the
                // year, then month, day, hour, minute and second going backwards. For example, a
                // record ending in 30,15,10,25,12,07,E8 gives 2024-12-25 10:15:30 if the year
                // bytes combine as 0x07E8.
                if (bytearr != null && bytearr.Length > 7)
                {
                    byte[] bytArrayDate = new byte[2];
                    bytArrayDate[1] = bytearr[bytearr.Length - 1];
                    bytArrayDate[0] = bytearr[bytearr.Length - 2];
                    return new DateTime(int.Parse(CommonMethods.ConvertPartialBytesInToInt(bytArrayDate, 0, 1).ToString()), //YY
                        int.Parse(bytearr[bytearr.Length - 3].ToString()),     //MM
                        int.Parse(bytearr[bytearr.Length - 4].ToString()),     //DD
                        int.Parse(bytearr[bytearr.Length - 5].ToString()),     //HH
                        int.Parse(bytearr[bytearr.Length - 6].ToString()),     //MM
                        int.Parse(bytearr[bytearr.Length - 7].ToString()));    //SS               
                }
            }
            catch
            { }
            // Reached both for a short array and for an out-of-range date such as month 0, because
            // the catch swallows the DateTime error.
            throw new Exception(PopupMessages.EVENTS_DATA_ERROR);

        }
        /// <summary>
        /// It reads the xml file and returns the field list of the type List.
        /// </summary>
        /// <param name="intCommandId">parameter of type int</param>
        /// <param name="strCommandName">parameter of the type string</param>
        /// <returns>returns the List of string</returns>
        private List<string> GetFieldsFromXMLCommandDefinition(int intCommandId, out string strCommandName)
        {
            List<string> otherFields = new List<string>();
            strCommandName = string.Empty;
            if (m_XmlDocument != null)
            {
                // The id is put into the XPath text, and the attribute name is spelled
                // "FuntionCode" as in the definitions file.
                XmlNode commandIdNode = m_XmlDocument.SelectSingleNode("/Upload_History_Events/CommandID[@FuntionCode = '" + intCommandId + "']");
                if (commandIdNode == null)
                {
                    // Null means the command id is unknown. The record is still kept, and the
                    // parser then produces no fields for it.
                    return null;
                }
                XmlNode commandNameNode = commandIdNode.SelectSingleNode("Name");
                if (commandNameNode != null)
                {
                    strCommandName = commandNameNode.InnerText;
                }
                XmlNodeList fieldsNodeList = commandIdNode.SelectNodes("Field");
                if (fieldsNodeList == null)
                {
                    return otherFields;
                }
                foreach (XmlNode fieldNode in fieldsNodeList)
                {
                    otherFields.Add(fieldNode.InnerText);
                }
                return otherFields;
            }
            return null;
        }
        /// <summary>
        /// Reads list of bytearr and returns list of EventCommandContent entities.
        /// </summary>
        /// <param name="lstReadBytes">parameter of the type list</param>
        /// <returns>List of EventCommandContext entities</returns>
        private List<EventCommandContent> GetXMLDefinition(List<byte[]> lstReadBytes)
        {
            // A null entry in the list throws inside the try and is skipped silently, so it never
            // reaches the length check that would otherwise fail the batch.
            List<EventCommandContent> lstEventCommandContents = new List<EventCommandContent>();
            EventCommandContent eventCommandContent;
            EventCommandXMLFields eventCommandFields;
            int event_command_id;
            string strCommandName;
            foreach (byte[] bytearr in lstReadBytes)
            {
                // Loaded outside the try so that a missing or malformed definitions file reaches the caller.
                XmlDocument xmlDefinitions = m_XmlDocument;
                try
                {
                    eventCommandContent = new EventCommandContent();
                    eventCommandFields = new EventCommandXMLFields();
                    event_command_id = bytearr[0];
                    eventCommandFields.OtherFields = GetFieldsFromXMLCommandDefinition(event_command_id, out strCommandName);
                    eventCommandFields.NameField = strCommandName;
                    eventCommandContent.objEventCommandXMLFields = eventCommandFields;
                    eventCommandContent.bytearr = bytearr;
                    lstEventCommandContents.Add(eventCommandContent);

                }
                catch
                {
                }
            }
            return lstEventCommandContents;
        }

        /// <summary>
        /// This method reads list of bytearr responses and calls parser helper class finally returns list of EventEntities.
        /// </summary>
        /// <param name="lstEventBytes"></param>
        /// <returns></returns>
        public List<EventEntities> ParseEvents(List<byte[]> lstEventBytes)
        {
            // A null list gives null, but an empty list gives an empty result.
            if (lstEventBytes == null)
            {
                return null;
            }
            List<EventCommandContent> lstEventCommandContent = GetXMLDefinition(lstEventBytes);
            return GetEventsDisplayInfo(lstEventCommandContent);
        }
    }
}
