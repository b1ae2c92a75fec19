using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.WirelessTool.DiagnosticView.Business.HistoryUploadManager;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Contains methods which does the job of datetime conversion in addition to the events wise parsing.
    /// </summary>
    public class EventManager
    {
        string strNumberOfSlotsText = "Number of Slots";
        int nNumberOfItemsPerSet = 5;
        private int nHistoryRecordOffset = 0;
        public DateTime gatewayDateTime;

        public static Dictionary<string, string> indexToSlcAddressMapping = new Dictionary<string, string>();

        /// <summary>
        /// This holds the object of XML Document object
        /// </summary>
        private XmlDocument m_xmlDocument;

        /// <summary>
        /// The XmlDocument property is a property used to load the event management definition file.
        /// </summary>
        private XmlDocument m_XmlDocument
        {
            get
            {
                if (m_xmlDocument == null)
                {
                    // XmlResolver is null so the definition file never fetches an external DTD or
                    // entity while loading; the file is read once and cached for the life of this
                    // instance.
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;

                    //Load EventManament file
                    xmlDocument.Load(Application.StartupPath + "/EventManagment.xml");
                    m_xmlDocument = xmlDocument;

                }
                return m_xmlDocument;
            }
        }

        /// <summary>
        /// Parse the list of byte array to actual content as per defined XML content on the basis of event Id
        /// The APP Startup event has special cases for parsing since the parent and device SLC addresses are prefixed based on the ITF registration state, hence has to be handled separately
        /// </summary>
        /// <param name="lstEventCommandContent">list of event contents with their XML definitions</param>
        /// <returns>event entities by parsing the byte arrays</returns>
        private List<EventEntities> GetEventsDisplayInfo(List<EventCommandContent> lstEventCommandContent)
        {
            List<EventEntities> lstEvents = new List<EventEntities>();
            EventEntities objEvents;

            //do not delete thie loop .It is intentionally put for correcting the index mapping on the event history.Plase use the same loop here to.
            for (int nIndex = 0; nIndex < lstEventCommandContent.Count; nIndex++)
            {
                EventCommandContent objEventCommandContent = lstEventCommandContent[nIndex];
                // A record needs more than 8 bytes, a command ID plus the 7 trailing timestamp
                // bytes, before it is parsed. Shorter or undefined records are dropped and the
                // history mapping is shifted.
                if (objEventCommandContent != null && objEventCommandContent.objEventCommandXMLFields != null && objEventCommandContent.bytearr != null && objEventCommandContent.bytearr.Length > 8)
                {
                    try
                    {
                        //Set value for event entity which shall be returned from the method
                        EventParser objEventParser = new EventParser(objEventCommandContent);
                        objEvents = objEventParser.GetEventEntity(int.Parse(objEventCommandContent.bytearr[0].ToString()));

                        // Names starting with "@" are not used as display names, so the event
                        // keeps whatever name the parser set, or the not-defined text applied
                        // below.
                        if (objEventCommandContent.objEventCommandXMLFields.NameField.StartsWith("@") == false)
                        {
                            // Enum.Parse throws for an event ID that is not a LiveEvents member;
                            // the catch below then drops the record and shifts the mapping.
                            if (((LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents), objEvents.EventId.ToString())) != LiveEventsManager.LiveEvents.SlotReallocationStatus)
                            {
                                objEvents.EventName = objEventCommandContent.objEventCommandXMLFields.NameField;
                            }
                            if (((LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents), objEvents.EventId.ToString())) == LiveEventsManager.LiveEvents.SlotReAllocation)
                            {
                                objEvents.EventName = "Mesh Restructuring Done";
                            }
                        }

                        if (string.IsNullOrEmpty(objEvents.EventName))
                        {
                            objEvents.EventName = ControlStrings.NOT_DEFINED;
                        }

                        //Set value for event timestamp which shall be returned from the method as part of event object
                        objEvents.TimeStamp = GetDateTime(objEventCommandContent.bytearr);

                        //prefixes the SLC addresses for the events which need it
                        objEvents = AppendAndCorrectSLCAddresses(objEvents, objEventCommandContent.bytearr[0]);



                        // App Startup (command 6): byte 13 holds the registration state. 1 means
                        // the device is registered, 4 the parent, 5 both; any other value leaves
                        // both marked "D:".
                        if (objEventCommandContent.bytearr[0] == 6)
                        {
                            bool isParentItfRegistered = false;
                            bool isDeviceItfRegistered = false;

                            if (objEventCommandContent.bytearr.Length > 13)
                            {
                                switch (int.Parse(objEventCommandContent.bytearr[13].ToString()))
                                {
                                    case 1:
                                        {
                                            //only child (device itself) is registered
                                            isDeviceItfRegistered = true;
                                            break;
                                        }
                                    case 4:
                                        {
                                            //only parent is registered
                                            isParentItfRegistered = true;
                                            break;
                                        }
                                    case 5:
                                        {
                                            //child suggestive means Device i.e. the device that is sending the response o the app start command
                                            //both registered
                                            isParentItfRegistered = true;
                                            isDeviceItfRegistered = true;
                                            break;
                                        }
                                }
                            }

                            //child suggestive means Device i.e. the device that is sending the response o the app start command
                            objEvents.Fields["Parent SLC Address"] = ((isParentItfRegistered == false ? "D:" : "M:") + objEvents.Fields["Parent SLC Address"]);
                            //child suggestive means Device i.e. the device that is sending the response o the app start command
                            objEvents.Fields["Device SLC Address"] = ((isDeviceItfRegistered == false ? "D:" : "M:") + objEvents.Fields["Device SLC Address"]);
                        }

                        // Handle additional cases for CommandID 19 - Handheld Gateway - SYNC_GATEWAY
                        else if (objEventCommandContent.bytearr[0] == 19)
                        {
                            objEvents = CorrectEventEntities(objEvents);
                        }

                        lstEvents.Add(objEvents);
                        continue;
                    }
                    catch
                    {
                        // Any parse failure removes the record from the output and shifts the
                        // index mapping, the same as a record that fails validation.
                        CorrectHistoryDisplay(nHistoryRecordOffset + nIndex);
                        continue;
                    }
                }
                CorrectHistoryDisplay(nHistoryRecordOffset + nIndex);
            }
            return lstEvents;
        }

        private EventEntities CorrectEventEntities(EventEntities objEventEntities_Param)
        {
            EventEntities objEventEntities = new EventEntities();
            try
            {
                objEventEntities.EventId = objEventEntities_Param.EventId;
                objEventEntities.EventName = objEventEntities_Param.EventName;
                objEventEntities.TimeStamp = objEventEntities_Param.TimeStamp;

                string strCharacter = string.Empty;
                if (objEventEntities_Param.Fields.TryGetValue(strNumberOfSlotsText, out strCharacter))
                {
                    // A count that is not a number throws, and the catch returns the original
                    // entity unchanged instead of a partly rebuilt one.
                    int nNumberOfItems = int.Parse(strCharacter);
                    objEventEntities.AddField(strNumberOfSlotsText, strCharacter);

                    for (int nIndex = 0; nIndex < nNumberOfItems; nIndex++)
                    {
                        // Fields are addressed by their position in the dictionary: index 0 holds
                        // the slot count, and each later set takes five consecutive positions
                        // starting at nIndex * 5 + 1. This depends on the fields keeping their
                        // insertion order.
                        objEventEntities.AddField(GetKeyByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 1), GetValueByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 1));

                        string strNeighborSlot = GetValueByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 2);
                        // 127 is treated as "no neighbor slot"; only real slot numbers get the SLC
                        // address looked up and appended as "slot, SLC".
                        if (!(strNeighborSlot.Equals(string.Empty)) && !(strNeighborSlot.Equals("127")))
                        {
                            strNeighborSlot = strNeighborSlot + ", " + GetSLCBySlot(objEventEntities_Param.Fields, int.Parse(strNeighborSlot));
                        }
                        objEventEntities.AddField(GetKeyByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 2), strNeighborSlot);

                        objEventEntities.AddField(GetKeyByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 3), GetValueByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 3));

                        strNeighborSlot = GetValueByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 4);
                        if (!(strNeighborSlot.Equals(string.Empty)) && !(strNeighborSlot.Equals("127")))
                        {
                            strNeighborSlot = strNeighborSlot + ", " + GetSLCBySlot(objEventEntities_Param.Fields, int.Parse(strNeighborSlot));
                        }
                        objEventEntities.AddField(GetKeyByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 4), strNeighborSlot);

                        objEventEntities.AddField(GetKeyByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 5), GetValueByIndex(objEventEntities_Param.Fields, nIndex * nNumberOfItemsPerSet + 5));
                    }
                }
            }
            catch
            {
                return objEventEntities_Param;
            }
            return objEventEntities;
        }

        /// <summary>
        /// Get SLC for Slot
        /// </summary>
        /// <param name="fields">EventEntities.Fields</param>
        /// <param name="nSlotNumber">Slot Numbers</param>
        /// <returns>String SLC</returns>
        private string GetSLCBySlot(Dictionary<string, string> fields, int nSlotNumber)
        {
            try
            {
                // Slots are stored in descending order starting at 50, so slot 50 maps to set 0
                // and slot 48 to set 2; with five fields per set, slot 48 reads field 1 + 2 * 5 =
                // 11.
                int nIndex = 50 - nSlotNumber;
                string strSLC = GetValueByIndex(fields, 1 + nIndex * 5);
                // The stored value has the form "slot, SLC"; skipping the comma and the following
                // space leaves only the SLC part. A value without a comma makes IndexOf return -1,
                // so the whole string from index 1 is returned.
                return strSLC.Substring(strSLC.IndexOf(',') + 2);
            }
            catch
            {

            }
            return string.Empty;
        }

        private string GetValueByIndex(Dictionary<string, string> fields, int nIndex)
        {
            try
            {
                int i = 0;
                foreach (KeyValuePair<string, string> item in fields)
                {
                    // Positional lookup over a dictionary; an index past the end yields an empty
                    // string rather than an exception.
                    if (i == nIndex)
                    {
                        return item.Value;
                    }
                    i++;
                }
            }
            catch
            {

            }
            return string.Empty;
        }

        private string GetKeyByIndex(Dictionary<string, string> fields, int nIndex)
        {
            try
            {
                int i = 0;
                foreach (KeyValuePair<string, string> item in fields)
                {
                    if (i == nIndex)
                    {
                        return item.Key;
                    }
                    i++;
                }
            }
            catch
            {

            }
            return string.Empty;
        }

        private EventEntities GetListIntTypesAndUpdateEventEntities(EventEntities objEventEntities)
        {
            try
            {
                //List for temporarily storing SLCAddress in integer value
                List<int> lstInt = new List<int>();

                //Extract the SLC Addresses which contain the unique key
                foreach (string str in objEventEntities.Fields.Keys)
                {
                    if (str.Contains(ToolGlobals.strUniqueSLCRecognition))
                    {
                        if ((objEventEntities.Fields[str] != null) && (!(objEventEntities.Fields[str].Equals(string.Empty))))
                        {
                            lstInt.Add(int.Parse(objEventEntities.Fields[str]));
                        }
                    }
                }

                //Do the post operation only if the there are some more SLC Addresses to parse i.e. having the unique key
                if (lstInt.Count > 0)
                {
                    // The prefix position starts at 7 and drops by one for each SLC-named field in
                    // enumeration order, so the first SLC field gets position 7, the next 6, and
                    // so on.
                    int nSet = 7;
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    foreach (string objEntity in objEventEntities.Fields.Keys)
                    {
                        if (objEntity.ToUpper().Contains("SLC"))
                        {
                            dic.Add(objEntity, WirelessPlugin.Diagnostics.BAL.UtilitySupport.GetSLCPrefix(nSet, lstInt) + ":" + objEventEntities.Fields[objEntity]);
                            nSet--;
                        }
                    }
                    // Updates are collected in a separate dictionary first because assigning to
                    // Fields while enumerating its keys would throw.
                    foreach (KeyValuePair<string, string> objStatus in dic)
                    {
                        objEventEntities.Fields[objStatus.Key] = objStatus.Value;
                    }
                }
            }
            catch
            {
                return objEventEntities;
            }
            return objEventEntities;
        }

        /// <summary>
        /// prefixes the SLC addresses for specific eventIDs. SLC addresses wont be corrected if eventId doesnt need it.
        /// </summary>
        /// <param name="objEventEntities">eventEntities where all SLC addresses are inside with Special unique key when first parsed</param>
        /// <param name="nCommandID">eventId</param>
        /// <returns>eventEntities after process is complete</returns>
        private EventEntities AppendAndCorrectSLCAddresses(EventEntities objEventEntities, byte nCommandID)
        {
            try
            {


                // Enum.Parse throws for a command ID with no LiveEvents member; the catch then
                // returns the entity unprefixed.
                LiveEventsManager.LiveEvents objEvent = (LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents), nCommandID.ToString());
                bool isProcessPerformed = false;
                switch (objEvent)
                {
                    case LiveEventsManager.LiveEvents.PartialLinkRecovery:
                        {
                            isProcessPerformed = true;
                        }
                        break;
                    case LiveEventsManager.LiveEvents.SlotAllocationFail:
                        {
                            isProcessPerformed = true;
                        }
                        break;
                }

                //do the post operation on this object if only event id is valid
                if (isProcessPerformed)
                {
                    //prefixes the SLC addresses
                    objEventEntities = GetListIntTypesAndUpdateEventEntities(objEventEntities);
                    //finally after the post operation we shall be removing all the SLC addresses which contains the unique key
                    while (ContainsSpecialString(objEventEntities))
                    {
                        // Only one key is removed per pass and the enumeration is broken off at
                        // once, since removing while enumerating invalidates the enumerator; the
                        // outer while repeats until no marked key is left.
                        foreach (KeyValuePair<string, string> objStatus in objEventEntities.Fields)
                        {
                            if (objStatus.Key.Contains(ToolGlobals.strUniqueSLCRecognition))
                            {
                                objEventEntities.Fields.Remove(objStatus.Key);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                return objEventEntities;
            }
            return objEventEntities;
        }

        /// <summary>
        /// Check if the eventEntities.Fields has a unique key which needs appending and correcting
        /// </summary>
        /// <param name="objEventEntities">event entity</param>
        /// <returns>true/false based on existance</returns>
        public bool ContainsSpecialString(EventEntities objEventEntities)
        {
            try
            {


                foreach (KeyValuePair<string, string> objStatus in objEventEntities.Fields)
                {
                    if (objStatus.Key.Contains(ToolGlobals.strUniqueSLCRecognition))
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// corrects the index mapping from serial number to slc address based on the index mapping. this is done when history has missed some commands.
        /// </summary>
        /// <param name="nIndex">starting index of the mismatch</param>
        private void CorrectHistoryDisplay(int nIndex)
        {
            try
            {

                Dictionary<int, KeyValuePair<string, string>> dic = new Dictionary<int, KeyValuePair<string, string>>();

                foreach (int key in WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping.Keys)
                {
                    KeyValuePair<string, string> kvp;
                    WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping.TryGetValue(key, out kvp);

                    // Every mapping entry after the failed record is shifted up by one, so later
                    // history rows keep lining up with their serial number and SLC entries. For
                    // example, with a failure at index 2, keys 3 and 4 become 4 and 5.
                    if (key > nIndex)
                    {
                        dic.Add(key + 1, kvp);
                    }
                    else
                    {
                        dic.Add(key, kvp);
                    }
                }

                WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping.Clear();
                WirelessPlugin.WirelessPlugin.lstIndexToSerialNumSLCMapping = dic;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This method shall return datetime from the byte array passed as param
        /// </summary>
        /// <param name="bytearr">byte array of event/command</param>
        /// <returns>date time from the byte array</returns>
        public DateTime GetDateTime(byte[] bytearr)
        {
            try
            {
                //if from live handler no need to process the timestamp since it is already correct
                if (DiagnosticsGlobal.enumFeatureUnderExecution == FeatureUnderExecution.LIVE_EVENTS)
                {
                    return DateTime.Now;
                }

                string strYear = string.Empty;
                if (bytearr != null && bytearr.Length > 7)
                {
                    byte[] byteYear = new byte[2];
                    // The year is two bytes, high byte last, so they are swapped into big-endian
                    // order before hex decoding. For example, trailing bytes DC 07 give "07DC",
                    // which is 2012.
                    byteYear[1] = bytearr[bytearr.Length - 2]; //YearLowerByte;
                    byteYear[0] = bytearr[bytearr.Length - 1]; //YearHigher;

                    //get year
                    strYear = GetHexStringFromBytes(byteYear);
                    strYear = HexToDec(strYear);

                    int intYear = Convert.ToInt32(strYear);
                    int intMonth = Convert.ToInt32(bytearr[bytearr.Length - 3]);
                    // Out-of-range date parts are forced to 1 rather than rejected. Day 0 or an
                    // impossible date such as 31 February still fails in the constructor and falls
                    // back to now.
                    if ((intMonth > 12) || (intMonth == 0))
                        intMonth = 1;

                    int intDay = Convert.ToInt32(bytearr[bytearr.Length - 4]);
                    if (intDay > 31)
                        intDay = 1;

                    int intHour = Convert.ToInt32(bytearr[bytearr.Length - 5]);
                    if (intHour > 23)
                        intHour = 1;
                    int intMinute = Convert.ToInt32(bytearr[bytearr.Length - 6]);
                    if (intMinute > 59)
                        intMinute = 1;
                    int intSeconds = Convert.ToInt32(bytearr[bytearr.Length - 7]);
                    if (intSeconds > 59)
                        intSeconds = 1;

                    DateTime newTime;
                    try
                    {
                        newTime = new DateTime(intYear, intMonth, intDay, intHour, intMinute, intSeconds);
                    }
                    catch
                    {
                        newTime = DateTime.Now;
                    }

                    // The gateway clock counts from 1 Jan 2012. The record's offset from that
                    // start is added to gatewayDateTime, so 2012-01-01 00:05 in a record shows as
                    // five minutes after gatewayDateTime.
                    DateTime gateWayDefaultDateTime = new DateTime(2012, 1, 1, 0, 0, 0);
                    TimeSpan ts = newTime.Subtract(gateWayDefaultDateTime);
                    newTime = gatewayDateTime.Add(ts);
                    //Set the Event time stamp
                    return newTime;
                }
                return DateTime.Now;
            }
            catch (Exception ex)
            {
                // Rethrowing keeps only the message and loses the original exception type and
                // stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Works out the real time that matches the gateway's 2012 start point: the gateway's
        /// elapsed time is subtracted from the local clock. Any bad input returns now.
        /// </summary>
        public DateTime getGatewayTime(byte[] bytearr)
        {
            try
            {
                //get gateway time stamp for all the events
                byte[] byteYear = new byte[2];
                byteYear[1] = bytearr[bytearr.Length - 2];//YearLowerByte;
                byteYear[0] = bytearr[bytearr.Length - 1];//YearHigher;
                //get year
                string strYear = string.Empty;
                strYear = GetHexStringFromBytes(byteYear);
                strYear = HexToDec(strYear);

                int intYear = Convert.ToInt32(strYear);
                int intMonth = Convert.ToInt32(bytearr[bytearr.Length - 3]);
                if ((intMonth > 12) || (intMonth == 0))
                    intMonth = 1;
                int intDay = Convert.ToInt32(bytearr[bytearr.Length - 4]);
                if (intDay > 31)
                    intDay = 1;
                int intHour = Convert.ToInt32(bytearr[bytearr.Length - 5]);
                // A byte converted to int is never negative, so the Math.Abs branches never change
                // anything. Hours above 23 are not clamped here, which makes the constructor throw
                // and the method return now.
                if (intHour < 0)
                    intHour = Math.Abs(intHour);
                int intMinute = Convert.ToInt32(bytearr[bytearr.Length - 6]);
                if (intMinute < 0)
                    intMinute = Math.Abs(intMinute);
                if (intMinute > 59)
                    intMinute = 1;

                int intSeconds = Convert.ToInt32(bytearr[bytearr.Length - 7]);
                if (intSeconds < 0)
                    intSeconds = Math.Abs(intSeconds);
                if (intSeconds > 59)
                    intSeconds = 1;

                DateTime newTime = new DateTime(intYear, intMonth, intDay, intHour, intMinute, intSeconds);

                DateTime gateWayDefaultDateTime = new DateTime(2012, 1, 1, 0, 0, 0);
                //identify the difference between the gateway date and the gateway default start date and use this as variable to be added while displaying the date time in history
                TimeSpan ts = newTime - gateWayDefaultDateTime;
                return DateTime.Now.Subtract(ts);
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Converting the hex string to decimal string
        /// </summary>
        /// <param name="strHex"></param>
        /// <returns></returns>
        private string HexToDec(string strHex)
        {
            uint result = 0;
            try
            {
                // Two bytes give at most FFFF, so the overflow path returns an empty string only
                // for longer input. An empty string later makes Convert.ToInt32 throw.
                result = Convert.ToUInt32(strHex, 16);
            }
            catch (OverflowException)
            {
                return "";
            }
            return result.ToString();
        }

        /// <summary>
        /// Retrieve a hex in string format from a byte array
        /// </summary>
        /// <param name="bytes">list of bytes</param>
        /// <returns>hex string</returns>
        private string GetHexStringFromBytes(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            if (bytes.Length == 0)
            {
                throw new ArgumentOutOfRangeException("bytes", "The value must be greater than 0 bytes.");
            }
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 pads each byte to two hex digits so that the byte boundaries stay put when
                // the string is parsed back as one number.
                sb.Append(bytes[i].ToString("X2", CultureInfo.CurrentCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// This method shall return datetime from the byte array passed as param during live event processing
        /// During live events the system time is used instead of the byte array date time
        /// </summary>
        /// <param name="bytearr">byte array of event/command</param>
        /// <returns>date time from the byte array</returns>
        public DateTime GetDateTimeLiveEvent(byte[] bytearr)
        {
            try
            {
                if (DiagnosticsGlobal.enumFeatureUnderExecution == FeatureUnderExecution.LIVE_EVENTS)
                {
                    return DateTime.Now;
                }

                if (bytearr != null && bytearr.Length > 7)
                {
                    // The year bytes are passed as [low, high]; the resulting int depends on how
                    // ConvertPartialBytesInToInt____MOVED orders them.
                    byte[] readBytesYear = { (byte)0, bytearr[bytearr.Length - 1] };
                    readBytesYear[0] = bytearr[bytearr.Length - 2];
                    return new DateTime(int.Parse(CommonMethods.ConvertPartialBytesInToInt____MOVED(readBytesYear, 0, 1).ToString()), int.Parse(bytearr[bytearr.Length - 3].ToString()), int.Parse(bytearr[bytearr.Length - 4].ToString()), int.Parse(bytearr[bytearr.Length - 5].ToString()), int.Parse(bytearr[bytearr.Length - 6].ToString()), int.Parse(bytearr[bytearr.Length - 7].ToString()));
                }
            }
            catch { }
            // Reached when the array is null or too short, or when any date part is invalid.
            // Unlike GetDateTime, this never falls back to the local clock.
            throw new Exception(WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.EVENTS_DATA_ERROR);
        }


        /// <summary>
        /// Method to get the XML fields
        /// </summary>
        /// <param name="intCommandId">Command Id</param>
        /// <param name="strCommandName">name of the command as defined in the XML</param>
        /// <returns>List of strings, each field being an element in the list</returns>
        private List<string> GetFieldsFromXMLCommandDefinition(int intCommandId, out string strCommandName)
        {
            List<string> lstFields = new List<string>();
            strCommandName = string.Empty;

            // The getter loads the file whenever the field is null, so this null check never
            // returns early; a missing file throws from Load instead.
            if (m_XmlDocument == null)
            {
                return null;
            }
            XmlNode xmlCommandNode;

            // The command ID is written straight into the XPath; the attribute name FuntionCode
            // has to match the definition file exactly as spelled.
            xmlCommandNode = m_XmlDocument.SelectSingleNode("/Upload_History_Events/CommandID[@FuntionCode = '" + intCommandId.ToString() + "']");

            if (xmlCommandNode == null)
            {
                return null;
            }

            XmlNode xmlCommandName = xmlCommandNode.SelectSingleNode("Name");
            if (xmlCommandName != null)
            {
                strCommandName = xmlCommandName.InnerText;
            }

            XmlNodeList xmlFieldsNode = xmlCommandNode.SelectNodes("Field");
            if (xmlFieldsNode == null)
            {
                return lstFields;
            }

            foreach (XmlNode x in xmlFieldsNode)
            {
                lstFields.Add(x.InnerText);
            }
            return lstFields;
        }

        /// <summary>
        /// Parse the byte array based on the xml field definition
        /// </summary>
        /// <param name="lstReadBytes">list of byte array</param>
        /// <returns>List of parsed event commands entity</returns>
        private List<EventCommandContent> GetXMLDefinition(List<byte[]> lstReadBytes)
        {
            EventCommandContent objEventCommandContent;
            List<EventCommandContent> lstEventCommandContent = new List<EventCommandContent>();
            EventCommandXMLFields objEventCommandXMLFields;
            foreach (byte[] Bytearr in lstReadBytes)
            {
                // Loaded outside the try so that a missing or malformed definitions file reaches the caller.
                XmlDocument xmlDefinitions = m_XmlDocument;
                try
                {
                    objEventCommandContent = new EventCommandContent();
                    objEventCommandXMLFields = new EventCommandXMLFields();
                    // An empty array throws here and the catch skips it silently, so the output
                    // can hold fewer entries than the input.
                    int commandId = Bytearr[0];
                    string commandName;
                    objEventCommandXMLFields.OtherFields = GetFieldsFromXMLCommandDefinition(commandId, out commandName);
                    objEventCommandXMLFields.NameField = commandName;
                    objEventCommandContent.objEventCommandXMLFields = objEventCommandXMLFields;
                    objEventCommandContent.bytearr = Bytearr;
                    lstEventCommandContent.Add(objEventCommandContent);
                }
                catch { }
            }
            return lstEventCommandContent;
        }

        /// <summary>
        /// Parsing the events and where ever special case exists return the corresponding handler to the caller 
        /// </summary>
        /// <param name="lstEventBytes">List of events in byte array format</param>
        /// <returns>List of EventEntities</returns>
        public List<EventEntities> ParseEvents(List<byte[]> lstEventBytes, bool IsHistoryOnlyParse = false)
        {
            if (lstEventBytes == null)
            {
                return null;
            }

            List<EventEntities> listOfEvents = new List<EventEntities>();
            int nRecordIndex = -1;
            foreach (byte[] bytearr in lstEventBytes)
            {
                nRecordIndex++;
                // Command 84 (Interference Mode) is built by hand instead of from the XML
                // definition. Byte 1 equal to 1 means entry, byte 2 is the device count, bytes 3
                // and 4 feed the SLC prefix, and the device SLCs start at byte 5.
                if (bytearr[0] == 84)
                {
                    EventEntities eventEntities = new EventEntities();
                    eventEntities.EventId = "84";
                    eventEntities.EventName = "Interference Mode";
                    eventEntities.TimeStamp = GetDateTime(bytearr);
                    eventEntities.Fields = new Dictionary<string, string>();
                    eventEntities.Fields.Add("Status", bytearr[1] == 1 ? "Entry" : "Exit");
                    if (bytearr[1] == 1)
                    {
                        eventEntities.Fields.Add("Number of devices", bytearr[2].ToString());
                        // Device SLCs are listed only for 1 to 16 devices. Prefix positions run
                        // from 15 downward, one for each device.
                        if ((bytearr[2] > 0) && (bytearr[2] <= 16))
                        {
                            List<int> lstInts = new List<int>();
                            lstInts.Add(int.Parse(bytearr[3].ToString()));
                            lstInts.Add(int.Parse(bytearr[4].ToString()));
                            // If the array is too short for the stated count, the whole event is
                            // skipped, not just its device list.
                            if (bytearr.Length < 5 + bytearr[2])
                                continue;
                            else
                            {
                                for (int i = 0; i < bytearr[2]; i++)
                                {
                                    string strDevice = "Device ";
                                    eventEntities.Fields.Add(strDevice + (i + 1).ToString() + " SLC ", WirelessPlugin.Diagnostics.BAL.UtilitySupport.GetSLCPrefix(15 - i, lstInts) + ":" + bytearr[5 + i].ToString());
                                }
                            }
                        }
                    }
                    listOfEvents.Add(eventEntities);
                }
                else
                {
                    List<byte[]> lstReadBytes = new List<byte[]>();
                    lstReadBytes.Add(bytearr);

                    List<EventCommandContent> lstEventCommandContent = GetXMLDefinition(lstReadBytes);
                    nHistoryRecordOffset = nRecordIndex;
                    List<EventEntities> lstEvents = GetEventsDisplayInfo(lstEventCommandContent);
                    listOfEvents.AddRange(lstEvents);

                    // Only the entry just added is trimmed, and only when parsing history. If this
                    // record produced no event, the previous entry is the last one and gets
                    // trimmed again.
                    if (IsHistoryOnlyParse && listOfEvents.Count > 0)
                    {
                        int lastIndex = listOfEvents.Count - 1;

                        // An event 3 that carries AVBaseConfig1 has its raw AV config fields
                        // removed, so only the decoded AV fields are shown.
                        if ((listOfEvents[lastIndex].EventId == "3") && listOfEvents[lastIndex].Fields.ContainsKey("AVBaseConfig1"))
                        {
                            listOfEvents[lastIndex].Fields.Remove("AV Battery/Alarm Status");
                            listOfEvents[lastIndex].Fields.Remove("AVBaseConfig1");
                            listOfEvents[lastIndex].Fields.Remove("AVBaseConfig2");
                        }

                        // AV, radio battery and version fields are hidden for gateways on firmware
                        // below 3.0 and for the AUS region. Version() throws if the software
                        // version string is not a valid version.
                        if ((
                             (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                             && (new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_3_0) < 0)
                            )
                            || (WirelessPlugin.WirelessPlugin.GetActiveRegionCode() == ToolGlobals.I_AUS_REGION_CODE)
                           )
                        {
                            if ((listOfEvents[lastIndex].EventId == "3") && listOfEvents[lastIndex].Fields.ContainsKey("Radio Battery Status"))
                                listOfEvents[lastIndex].Fields.Remove("Radio Battery Status");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Battery/Alarm Status"))
                                listOfEvents[lastIndex].Fields.Remove("AV Battery/Alarm Status");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Alarm Status"))
                                listOfEvents[lastIndex].Fields.Remove("AV Alarm Status");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Battery Status"))
                                listOfEvents[lastIndex].Fields.Remove("AV Battery Status");

                            if (listOfEvents[lastIndex].Fields.ContainsKey("AVConfig1"))
                                listOfEvents[lastIndex].Fields.Remove("AVConfig1");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AVBaseConfig1"))
                                listOfEvents[lastIndex].Fields.Remove("AVBaseConfig1");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config Version"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config Version");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config AudibleType"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config AudibleType");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config Modulation"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config Modulation");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config Volume"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config Volume");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AVConfig2"))
                                listOfEvents[lastIndex].Fields.Remove("AVConfig2");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AVBaseConfig2"))
                                listOfEvents[lastIndex].Fields.Remove("AVBaseConfig2");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config WireType"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config WireType");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config Mounting"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config Mounting");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("AV Config Candela"))
                                listOfEvents[lastIndex].Fields.Remove("AV Config Candela");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("Hardware Version"))
                                listOfEvents[lastIndex].Fields.Remove("Hardware Version");
                            if (listOfEvents[lastIndex].Fields.ContainsKey("Bootloader Version"))
                                listOfEvents[lastIndex].Fields.Remove("Bootloader Version");
                        }
                    }
                }
            }
            return listOfEvents;
        }
    }
}
