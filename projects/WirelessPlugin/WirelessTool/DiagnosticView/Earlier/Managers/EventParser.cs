/*
 * Turns one event's raw response bytes into an EventEntities record, following the field
 * statements that EventManager loaded from the definitions XML for that event's command id.
 * GetEventEntity groups the statements, with loops kept between #Start and #End lines, then
 * classifies each group as direct, range or loop and reads it from the byte array in order. Byte 0
 * is the event id, so field data starts at index 1. A running byte index is passed down through
 * ref counters so that each statement reads where the previous one stopped. #Define statements
 * store values in a variable table, which later loops read for their end bound and in which the
 * loop counter is kept. Commands 8, 26 and 80 take special paths that decode status bits, node
 * states or a trouble list; the trouble path also writes a summary into a shared DiagnosticsGlobal
 * string.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.DiagnosticView.HelperClasses;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    /// <summary>
    /// The state is per instance and the variable table is never cleared. EventManager builds a new
    /// parser for each event, so every event starts with no variables defined.
    /// </summary>
    public class EventParser
    {
        // Tag Public Constants
        public const String DEFINE = "#Define";
        /// <summary>
        /// START and END are matched with Contains, so the tag may sit anywhere inside a field
        /// string, not only at its start.
        /// </summary>
        public const String START = "#Start";
        public const String END = "#End";

        // Public Constant (useful for determining range index from serial number)
        public const String LOOPCOUNTER = "$LoopCounter";

        // Members (useful to read bytes appropriately)
        private String m_EventId;
        /// <summary>
        /// Holds #Define values under their names with the '%' signs stripped, and the current loop
        /// counter under the key "$LoopCounter". The first definition of a name is kept and later
        /// ones are ignored.
        /// </summary>
        private Dictionary<String, String> dctUserDefVariables = new Dictionary<string, string>();

        EventCommandContent objEventCommandContent = null;
        /// <summary>
        /// Public and replaced by a new instance on each GetEventEntity call. All parse methods add
        /// their fields to whichever instance is current.
        /// </summary>
        public EventEntities objEventEntitiesResult = null;

        // User defined anchor variables for incrementing when a loop is needed
        private String strLoopCounterVariable = "$LoopCounter";

        // Constructor
        public EventParser(EventCommandContent objParamEventCommandContent)
        {
            // The constructor reads bytearr[0] without a null check; EventManager only builds a
            // parser after checking that bytearr is non-null and longer than 8 bytes.
            objEventCommandContent = objParamEventCommandContent;
            // Stored as the decimal text of the id byte; ParseLoop compares it with "19" and "13"
            // to choose reverse loops.
            m_EventId = objEventCommandContent.bytearr[0].ToString();
        }

        /// <summary>
        /// EventManager passes the same id byte as nCommandID. Groups are parsed in XML order, and
        /// each group starts reading where the previous group's consumed count left the index, so
        /// the order of the XML fields must match the byte layout.
        /// </summary>
        public EventEntities GetEventEntity(Int32 nCommandID)
        {
            objEventEntitiesResult = new EventEntities();
            objEventEntitiesResult.EventId = nCommandID.ToString();
            List<List<string>> fieldsGroups = new List<List<string>>();  // When this is obtained, we can start parsing [Basically this will have groups of strings that belong together. For example : loops.

            fieldsGroups = GetFieldsGroups();
            // Counts bytes consumed after the id byte. The parse methods add 1 to it before
            // reading, so an index of 0 reads bytearr[1].
            Int32 nIndexInBytArr = 0;

            for (Int32 i = 0; i < fieldsGroups.Count; i++)
            {
                Int32 nInnerStatementBytesConsumed = 0;
                // Command 26 group 1 and command 8 group 1 are special, and command 80 is special
                // for every group.
                if (NeedSpecialHandling(nCommandID, i))
                {
                    ParseSpecial(nCommandID, i, fieldsGroups[i], nIndexInBytArr, ref nInnerStatementBytesConsumed);
                }
                else
                {
                    ParseCurrentStatements(fieldsGroups[i], nIndexInBytArr, ref nInnerStatementBytesConsumed);
                }
                // A group that consumes nothing leaves the index unchanged, so the next group
                // reads the same bytes.
                if (nInnerStatementBytesConsumed > 0)
                {
                    nIndexInBytArr += nInnerStatementBytesConsumed;
                }
                else
                {
                    // Just dont add anything
                }
                // For command 80 only group 0 is processed: ParseSpecial reads the whole trouble
                // list, and any remaining groups are skipped.
                if (nCommandID == 80)
                {

                    break;
                }
            }


            return objEventEntitiesResult;
        }

        private bool NeedSpecialHandling(Int32 nCommandID, Int32 nGroupIndex)
        {
            // Command 80 matches for any group index, but GetEventEntity stops after group 0, so
            // in practice only that group reaches ParseSpecial.
            if ((nCommandID == 26 && nGroupIndex == 1) || (nCommandID == 8 && nGroupIndex == 1) || (nCommandID == 80))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns fields groups such that a loop defn is grouped (starts with #Start and ends with #End)
        /// Other fields are not grouped.
        /// </summary>
        /// <returns></returns>
        private List<List<String>> GetFieldsGroups()
        {
            List<List<String>> fieldsGroups = new List<List<string>>();
            List<string> fieldsGroup = new List<string>();
            if (objEventCommandContent != null && objEventCommandContent.objEventCommandXMLFields != null && objEventCommandContent.objEventCommandXMLFields.OtherFields != null)
            {
                for (Int32 i = 0; i < objEventCommandContent.objEventCommandXMLFields.OtherFields.Count; )
                {
                    // A loop runs from the field containing #Start through the next field
                    // containing #End, and both tag fields are included in the group.
                    if (IsALoopStarter(objEventCommandContent.objEventCommandXMLFields.OtherFields[i]))
                    {
                        Int32 nEndIndex = -1;
                        bool isEndAvailable = false;
                        // The search starts at i itself, so a single field that contains both tags
                        // becomes a group of one and is later classed as a plain statement.
                        for (Int32 j = i; j < objEventCommandContent.objEventCommandXMLFields.OtherFields.Count; j++)
                        {
                            if (IsALoopFinisher(objEventCommandContent.objEventCommandXMLFields.OtherFields[j]))
                            {
                                isEndAvailable = true;
                                nEndIndex = j;
                                break;
                            }
                        }
                        if (isEndAvailable)
                        {
                            fieldsGroup = new List<string>();
                            for (Int32 j2 = i; j2 <= nEndIndex; j2++)
                            {
                                fieldsGroup.Add(objEventCommandContent.objEventCommandXMLFields.OtherFields[j2]);
                            }
                            // Continues after the #End field, so fields inside the loop are never
                            // grouped on their own.
                            i = nEndIndex + 1;
                            fieldsGroups.Add(fieldsGroup);
                        }
                        else
                        {
                            // An unmatched #Start makes the whole event fail here rather than
                            // being parsed partially.
                            throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                        }
                    }
                    else
                    {
                        // Every other field forms a one-element group, which GetStatementType
                        // classes as direct or range.
                        fieldsGroup = new List<string>();
                        fieldsGroup.Add(objEventCommandContent.objEventCommandXMLFields.OtherFields[i]);
                        fieldsGroups.Add(fieldsGroup);
                        i++;
                    }
                }
            }
            return fieldsGroups;
        }

        private bool IsALoopStarter(String str)
        {
            if (str.Contains(START))
            {
                return true;
            }
            return false;
        }

        private bool IsALoopFinisher(String str)
        {
            if (str.Contains(END))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps one statement in a list so ParseLoop can dispatch loop body lines through the same
        /// classification as top-level groups.
        /// </summary>
        private void ParseCurrentStatement(String strStatement, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            List<string> strarrStatement = new List<string>(); strarrStatement.Add(strStatement);
            ParseCurrentStatements(strarrStatement, nByteArrStartIndex, ref nNumberOfBytesConsumed);
        }

        /// <summary>
        /// Each branch reports through nNumberOfBytesConsumed how far GetEventEntity must advance.
        /// Command 26 always consumes 1 byte, command 8 consumes whatever its normal statements
        /// consume, and command 80 consumes 2 + 6 per trouble device.
        /// </summary>
        private void ParseSpecial(Int32 nCommandID, Int32 nGroupIndex, List<String> strarrStatements, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            if (nCommandID == 26 && nGroupIndex == 1)
            {
                // Uses the same +1 offset past the id byte as ParseDirect, so this is the first
                // byte of this group.
                byte bInputChannelExists = Convert.ToByte(objEventCommandContent.bytearr[(nByteArrStartIndex + 1)]);
                
                string finalVal = string.Empty;
                // A clear bit gives the "normal" text and a set bit gives the "open" text. For
                // example 0x05 sets bits 0 and 2, which gives open for channels 1 and 3 and normal
                // for every other item.
                if ((bInputChannelExists & 0x01) < 1)   
                {
                    finalVal += ControlStrings.CHANNEL1_NORMAL_CKT;
                }
                else
                {
                    finalVal += ControlStrings.CHANNEL1_OPEN_CKT;
                }
                if ((bInputChannelExists & 0x02) < 1)
                {
                    finalVal += ControlStrings.CHANNEL2_NORMAL_CKT;
                }
                else
                {
                    finalVal += ControlStrings.CHANNEL2_OPEN_CKT; 
                }
                if ((bInputChannelExists & 0x04) < 1)
                {
                    finalVal += ControlStrings.CHANNEL3_NORMAL_CKT ;
                }
                else
                {
                    finalVal += ControlStrings.CHANNEL3_OPEN_CKT ;  
                }
                if ((bInputChannelExists & 0x08) < 1)
                {
                    finalVal += ControlStrings.CHANNEL4_NORMAL_CKT ;
                }
                else
                {
                    finalVal += ControlStrings.CHANNEL4_OPEN_CKT ;  
                }
                if ((bInputChannelExists & 0x10) < 1)
                {
                    finalVal += ControlStrings.RAIL1_NORMAL_CKT ;
                }
                else
                {
                    finalVal += ControlStrings.RAIL1_OPEN_CKT ;  
                }
                if ((bInputChannelExists & 0x20) < 1)
                {
                    finalVal += ControlStrings.RAIL2_NORMAL_CKT ;
                }
                else
                {
                    finalVal += ControlStrings.RAIL2_OPEN_CKT1 ;  
                }
                if ((bInputChannelExists & 0x40) < 1)
                {
                    finalVal += ControlStrings.DEVICE_FIRE_INHIBITION_NORMAL ;
                }
                else
                {
                    finalVal += ControlStrings.DEVICE_FIRE_INHIBITION_OPEN;
                }
                // Removes any leading commas that the concatenated status strings leave at the
                // front.
                finalVal = finalVal.TrimStart(',');
                this.objEventEntitiesResult.AddField("Device Battery Status", finalVal);
                nNumberOfBytesConsumed = 1;
            }
            else if (nCommandID == 8)
            {

                Int16 bLengthU16 = Convert.ToInt16(objEventCommandContent.bytearr[1]);
                // The group is parsed as ordinary statements first; the loop below only rewrites
                // STATE values that have already been added.
                ParseCurrentStatements(strarrStatements, nByteArrStartIndex, ref nNumberOfBytesConsumed);
                string strSerialNumber = string.Empty;
                Int32 nStateValue = 0;
                // Loops over a separate copy of the fields so that the entries of
                // objEventEntitiesResult.Fields can be rewritten inside the loop without changing
                // the collection being enumerated.
                EventEntities MOEventEntitiesCopy = new EventEntities();
                MOEventEntitiesCopy.EventId = objEventEntitiesResult.EventId;
                MOEventEntitiesCopy.EventName = objEventEntitiesResult.EventName;
                MOEventEntitiesCopy.TimeStamp = objEventEntitiesResult.TimeStamp;
                foreach (string key in objEventEntitiesResult.Fields.Keys)
                {
                    string strKey = key;
                    MOEventEntitiesCopy.Fields.Add(strKey, objEventEntitiesResult.Fields[strKey]);
                }

                foreach (string key in MOEventEntitiesCopy.Fields.Keys)
                {
                    string strKey = key;
                    // Depends on key order: a STATE field uses the serial number from the most
                    // recent earlier field whose name starts with "Device". If no such field came
                    // first, the lookup is given an empty string.
                    if (strKey.StartsWith("Device"))
                    {
                        // device serial number
                        strSerialNumber = MOEventEntitiesCopy.Fields[strKey];                        
                    }
                    if (strKey.StartsWith("STATE"))
                    {
                        // Node State
                        NodeType nodeType = CommonMethods.GetNodeTypeFromBroaderRangeTypes((NodeTypeBroaderRange)DiagnosticPlugin.GetDeviceTypeFromSerialNumber(strSerialNumber));
                        byte nValue = Convert.ToByte(MOEventEntitiesCopy.Fields[strKey]);
                        string strOpString = string.Empty;
                        bool fireValue = false;
                        bool tamperValue = false;
                        // Bit 7 is fire, bit 6 is tamper and the low six bits are the state. For
                        // example 0x83 gives fire true, tamper false and state 3.
                        fireValue = (nValue & 0x80) >= 1 ? true : false;
                        tamperValue = (nValue & 0x40) >= 1 ? true : false;
                        nStateValue = nValue & 0x3F;
                        switch (nodeType)
                        {
                            case NodeType.CLIP:
                            case NodeType.DCT_C:
                                // && binds tighter than ?:, so the LED text is added either when
                                // fire is set and state is 3, or when state is 4 whatever the fire
                                // bit.
                                strOpString += fireValue && (nStateValue == 3) ? ControlStrings.DETECTOR_LED_ON : (nStateValue == 4) ? ControlStrings.DETECTOR_LED_ON : string.Empty;
                                strOpString += tamperValue ? ControlStrings.DETECTOR_FIRE_ON :"";
                                 
                                break;
                            case NodeType.CSD:
                            case NodeType.CPD:
                            case NodeType.SS:
                                // For these node types only states 7, 8 and 9 produce text; other
                                // states leave the raw number in the field.
                                if (nStateValue == 7)
                                {
                                    strOpString += ControlStrings.SS_O0_ACTIVE;
                                }
                                else if (nStateValue == 8)
                                {
                                    strOpString += ControlStrings.SS_O1_ACTIVE;
                                }
                                else if (nStateValue == 9)
                                {
                                    strOpString += ControlStrings.SS_O2_ACTIVE;
                                }
                                break;
                            default:
                                strOpString += fireValue ? ControlStrings.LED_ON : string.Empty;
                                strOpString += tamperValue ? ControlStrings.FIRE_ALARM_STATUS_ON : string.Empty;
                                if(nStateValue == 2)
                                {
                                    strOpString += ControlStrings.DEVICE_STATE_NORMAL;
                                }
                                break;
                        }
                        // Only a non-blank decoded text replaces the field, so otherwise the
                        // numeric state stays visible.
                        if (strOpString.Trim() != string.Empty)
                        {
                            string nOpString = strOpString.TrimStart(',');
                            objEventEntitiesResult.Fields[strKey] = nOpString;
                        }
                    }        
                }
            }
            else if (nCommandID == 80)
            {
                // Byte 1 holds the trouble count, and each trouble record takes 6 bytes starting
                // at index 2.
                Int16 nTroublesCountU16 = Convert.ToInt16(objEventCommandContent.bytearr[1]);
                string strTroubleMessage = string.Empty;
                for (Int32 i = 0; i < nTroublesCountU16; i++)
                {
                    // Bytes 2+6i through 2+6i+3 form the serial number. For example i = 1 reads
                    // bytes 8 to 11, the slot is byte 12 and the status is byte 13.
                    string strSerialNumber = DiagnosticPlugin.FormatSerialNumber(CommonMethods.ConvertPartialBytesInToInt(objEventCommandContent.bytearr,
                        2 + 6 * i, 2 + 6 * i + 3).ToString());
                    Int32 counter = i + 1;
                    this.objEventEntitiesResult.AddField("Trouble Device #", counter.ToString());
                    this.objEventEntitiesResult.AddField("Serial Number", strSerialNumber);
                    this.objEventEntitiesResult.AddField("Slot Number", objEventCommandContent.bytearr[2 + 6 * i + 3 + 1].ToString());
                    byte byt = Convert.ToByte(objEventCommandContent.bytearr[2 + 6 * i + 3 + 1 + 1]);                    
                    // The low 7 bits select the trouble type; values outside 1 to 4 add no Trouble
                    // Type field.
                    Int32 nTroubleMessageNum = byt & 0x7F;
                    if (nTroubleMessageNum >= 1 && nTroubleMessageNum <= 4)
                    {
                        #region Fire messages
                        switch ((TroubleMessages)nTroubleMessageNum)
                        {
                            case TroubleMessages.FIRE_DEACTIVATION:
                                this.objEventEntitiesResult.AddField("Trouble Type", "Fire");
                                break;
                            case TroubleMessages.JAMMING_TROUBLE:
                                this.objEventEntitiesResult.AddField("Trouble Type", "Jamming");
                                break;
                            case TroubleMessages.LOW_BATTERY_TROUBLE:
                                this.objEventEntitiesResult.AddField("Trouble Type", "Low Battery");
                                break;
                            case TroubleMessages.TAMPER_TROUBLE:
                                this.objEventEntitiesResult.AddField("Trouble Type", "Tamper");
                                break;
                            #endregion
                        }
                    }
                    else
                    { }
                    // The status is Active when bit 7 is set, that is when the byte is at least
                    // 128.
                    this.objEventEntitiesResult.AddField("Trouble Status", byt >= 128 ? "Active" : "Inactive");
                }
                // With a count of 3 this gives 2 + 18 = 20 bytes.
                nNumberOfBytesConsumed = 2 + nTroublesCountU16 * 6;
                // The shared string is reset on each command 80 parse and filled with every field
                // as key and value joined with no separator between entries, ending in a newline.
                DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage = "Trouble Message";
                foreach (String key in objEventEntitiesResult.Fields.Keys)
                {
                    DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage += key + ": " + objEventEntitiesResult.Fields[key];
                }
                DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage += Environment.NewLine;
            }
            else
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// All three range kinds go to ParseRange, and both direct kinds go to ParseDirect, which
        /// handles #Define itself.
        /// </summary>
        private void ParseCurrentStatements(List<String> strarrStatements, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            switch (GetStatementType(strarrStatements))
            {
                case XMLStatementType.DIRECT_WITHOUT_VAR_DEFN:
                case XMLStatementType.DIRECT_WITH_VAR_DEFN: ParseDirect(strarrStatements[0], nByteArrStartIndex, ref nNumberOfBytesConsumed); break;
                case XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITH_ENUMS_DEFINED:
                case XMLStatementType.RANGE_WITH_VAR_DEFN_WITH_ENUMS_DEFINED:
                case XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITHOUT_ENUMS_DEFINED: ParseRange(strarrStatements[0], nByteArrStartIndex, ref nNumberOfBytesConsumed); break;
                case XMLStatementType.LOOP: ParseLoop(strarrStatements, nByteArrStartIndex, ref nNumberOfBytesConsumed); break;
                // A group that GetStatementType cannot classify fails the whole event.
                case XMLStatementType.NONE: throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                default: break;
            }
        }

        private XMLStatementType GetStatementType(List<String> strStatements)
        {
            // Need to get type of statement
            // Types Are:
            // DIRECT WITHOUT_VAR_DEFN
            // DIRECT WITH VAR DEFN
            // RANGE WITHOUT_VAR_DEFN : WITH ENUMS DEFINED
            // RANGE WITHOUT_VAR_DEFN : WITHOUT ENUMS DEFINED
            // RANGE WITH VAR DEFN    : WITH ENUMS DEFINED
            // LOOP
            // NONE

            // LOGIC :
            // ContainsLoopStarter : ~LOOP
            // ContainsVarDefn : ~DIRECT WITH VAR DEFN, RANGE WITH VAR DEFN
            // ContainsRange



            if (strStatements != null)
            {
                // Only a loop group has more than one element; a two-element group cannot hold a
                // loop body, so it is classed as NONE.
                if (strStatements.Count > 1)
                {
                    // MUST BE LOOP [needs to have at least #Start and #End
                    if (strStatements.Count > 2 &&
                        strStatements[0].Contains(EventParser.START) &&
                        strStatements[strStatements.Count - 1].Contains(EventParser.END))
                    {
                        return XMLStatementType.LOOP;
                    }
                    else
                        return XMLStatementType.NONE;
                }
                #region Get some Statement Type
                // A ':' anywhere in a single statement makes it a range, and without one it is
                // direct.
                if (strStatements[0].Contains(":"))
                {
                    if (strStatements[0].Contains(EventParser.DEFINE))
                    {
                        return XMLStatementType.RANGE_WITH_VAR_DEFN_WITH_ENUMS_DEFINED;
                    }
                    else
                    {
                        String[] strArrayOfRanges = strStatements[0].Split(';');
                        if (strArrayOfRanges.Length > 0)
                        {
                            // Check if any of the ranges is an enum item of the form {key:value}
                            for (Int32 i = 0; i < strArrayOfRanges.Length; i++)
                            {
                                if (strArrayOfRanges[i].Length > 2
                                    &&
                                    strArrayOfRanges[i][0].ToString().Equals("{")
                                    &&
                                    strArrayOfRanges[i][strArrayOfRanges[i].Length - 1].Equals("}"))
                                {
                                    if (strArrayOfRanges[i].Contains(":"))
                                        return XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITH_ENUMS_DEFINED;
                                }
                            }
                            // If no element qualifies in the check above, the statement counts as
                            // a range without enums. ParseRange treats every range kind the same
                            // way, so this choice does not change how bytes are read.
                            return XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITHOUT_ENUMS_DEFINED;
                        }
                    }
                }
                else
                {
                    if (strStatements[0].Contains(EventParser.DEFINE))
                    {
                        return XMLStatementType.DIRECT_WITH_VAR_DEFN;
                    }
                    else
                    {
                        return XMLStatementType.DIRECT_WITHOUT_VAR_DEFN;
                    }
                }
                #endregion
            }
            return XMLStatementType.NONE;
        }

        /// <summary>
        /// The first element is expected to read "#Start:$LoopCounter=&lt;start&gt;,%&lt;Var&gt;%".
        /// The end bound comes from a variable that an earlier #Define statement must already have
        /// stored. For example start 1 with Var = 3 runs the body three times, and each pass
        /// consumes the body's bytes in turn.
        /// </summary>
        private void ParseLoop(List<String> strStatements, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            if (strStatements != null && strStatements.Count > 2 &&
                        strStatements[0].Contains(EventParser.START) &&
                        strStatements[strStatements.Count - 1].Contains(EventParser.END))
            {
                // Removing #Start after skipping over the loop counter part: 
                String strLoopDefinition = strStatements[0].Replace("#Start:$LoopCounter=", string.Empty);
                // After the prefix is removed, element 0 is the start number and element 1 names
                // the end variable.
                String[] strLoopArr = strLoopDefinition.Split(',');

                int start = Convert.ToInt32(strLoopArr[0]);           // Start loop counter value
                // The '%' signs are trimmed to match how ParseDirect stores names. An undefined
                // name throws KeyNotFoundException, and a non-numeric stored value throws from
                // Convert.
                int end = Convert.ToInt32(dctUserDefVariables[strLoopArr[1].Trim('%')]);              // End value taken from a user defined variable (such as %NumberOfTroubleDevices%)

                // Event ids 19 and 13 count down from end to start, so the first pass uses the
                // highest counter value.
                if (m_EventId == "19" || m_EventId == "13")
                {
                    //This should be reverse loop
                    for (int counter = end; counter >= start; counter--)
                    {
                        UpdateLoopCounter(counter.ToString());
                        for (Int32 j = 1; j < strStatements.Count - 1; j++)
                        {
                            Int32 nBytesConsumed = 0;
                            String strBodyStatement = strStatements[j];
                            // On the first pass "Device" becomes "LRT" and then "Gateway" through
                            // the line below. On later passes any "LRT" in the first body line
                            // becomes "Device". The first record is therefore named Gateway and
                            // the rest Device.
                            if(j==1 && counter==end)
                            { 
                               // These replacements apply to a copy of the body line, so later
                               // passes see the original names.
                               strBodyStatement = strBodyStatement.Replace("Device", "LRT");
                            }
                            else if(j == 1)
                            {
                                strBodyStatement = strBodyStatement.Replace("LRT", "Device");
                            }
                            strBodyStatement = strBodyStatement.Replace("LRT", "Gateway");
                            ParseCurrentStatement(strBodyStatement, nByteArrStartIndex, ref nBytesConsumed);
                            // Every body line must consume bytes; a zero count would make the next
                            // line read the same bytes, so it fails the event instead.
                            if (nBytesConsumed > 0)
                            {
                                nByteArrStartIndex += nBytesConsumed;
                                nNumberOfBytesConsumed += nBytesConsumed;
                            }
                            else
                            {
                                throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                            }
                        }
                    }
                }
                else
                {
                    for (int counter = start; counter <= end; counter++)
                    {
                        UpdateLoopCounter(counter.ToString());
                        for (Int32 j = 1; j < strStatements.Count - 1; j++)
                        {
                            Int32 nBytesConsumed = 0;
                            ParseCurrentStatement(strStatements[j], nByteArrStartIndex, ref nBytesConsumed);
                            if (nBytesConsumed > 0)
                            {
                                nByteArrStartIndex += nBytesConsumed;
                                nNumberOfBytesConsumed += nBytesConsumed;
                            }
                            else
                            {
                                throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                            }
                        }
                    }
                }
            }
            else
            {
                throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
            }
        }

        /// <summary>
        /// Takes exactly two unsigned integer operands and one operator, found at the position just
        /// after the first operand. For example "12*3" splits into "12" and "3", finds '*' at index
        /// 2 and returns 36. Any other operand count, including a leading minus, throws.
        /// </summary>
        private Int32 GetNumberFromExpression(String strExp)
        {
            String[] strArr = strExp.Split(new char[] { '+', '-', '*', '/' });
            if (strArr.Length == 2)
            {
                String strOp = strExp.Substring(strArr[0].Length, 1);
                switch (strOp)
                {
                    case "+": return int.Parse(strArr[0]) + int.Parse(strArr[1]);
                    case "-": return int.Parse(strArr[0]) - int.Parse(strArr[1]);
                    case "*": return int.Parse(strArr[0]) * int.Parse(strArr[1]);
                    case "/": return int.Parse(strArr[0]) / int.Parse(strArr[1]);
                    default: break;
                }
            }
            else
            {
                throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
            }
            throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
        }

        /// <summary>
        /// Stores the counter as text under "$LoopCounter" so field names containing that token can
        /// be resolved by the statement-info methods.
        /// </summary>
        private void UpdateLoopCounter(String strValue)
        {
            if (!dctUserDefVariables.ContainsKey(strLoopCounterVariable))
            {
                dctUserDefVariables.Add(strLoopCounterVariable, strValue);
            }
            else
            {
                dctUserDefVariables[strLoopCounterVariable] = strValue;
            }
        }

        private String ReplaceUserDefinedVariablesWithValues(String str)
        {
            while (str.Contains("%"))
            {
                Int32 nIndexOfPercent = str.IndexOf("%");
                Int32 nIndexInStrToReplace = -1;
                for (Int32 i = nIndexOfPercent + 1; i < str.Length; i++)
                {
                    if (!char.IsLetter(str[i]) && !char.IsNumber(str[i]))
                    {
                        nIndexInStrToReplace = i - 1;
                        break;
                    }
                }
                if (nIndexInStrToReplace != -1 && nIndexInStrToReplace <= (nIndexOfPercent + 1))
                {
                    string strVarOnly = str.Substring(nIndexOfPercent, (nIndexInStrToReplace - nIndexOfPercent) + 1);
                    if (dctUserDefVariables.ContainsKey(strVarOnly))
                    {
                        str = str.Replace(strVarOnly, dctUserDefVariables[strVarOnly]);
                    }
                    else
                    {
                        throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Reads nBytesLength bytes starting right after the current index and adds them as one
        /// numeric field. For example start 0 with length 4 reads bytes 1 to 4 and reports 4
        /// consumed.
        /// </summary>
        private void ParseDirect(String strStatement, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            String strFieldName;
            Int32 nBytesLength;
            GetDirectBasicStatementInfo(strStatement, out strFieldName, out nBytesLength);
            Int32 nBeginIndex = nByteArrStartIndex + 1;
            Int32 nEndIndex = nByteArrStartIndex + 1 + nBytesLength;
            string strValue = string.Empty;
            // Any field name containing "Serial" is shown in the formatted serial-number form
            // rather than as a plain number.
            if (strFieldName.Contains("Serial"))
            {
                strValue = DiagnosticPlugin.FormatSerialNumber(CommonMethods.ConvertPartialBytesInToInt(objEventCommandContent.bytearr, nBeginIndex, nBeginIndex + nBytesLength - 1).ToString());
            }
            else
            {
                strValue = CommonMethods.ConvertPartialBytesInToInt(objEventCommandContent.bytearr, nBeginIndex, nBeginIndex + nBytesLength - 1).ToString();
            }
            this.objEventEntitiesResult.AddField(strFieldName, strValue);
            if (strStatement.Contains(EventParser.DEFINE))
            {
                // The third ';' element names the variable; "#Define", braces and '@' are removed.
                // Only names starting with '%' are stored, and they are stored without the '%'
                // signs.
                String strVarName = strStatement.Split(';')[2].Replace(EventParser.DEFINE, "").Trim(new char[] { '{', '}', '@' });
                if (strVarName.StartsWith("%") && !dctUserDefVariables.ContainsKey(strVarName.Trim('%')))
                {
                    dctUserDefVariables.Add(strVarName.Trim('%'), strValue);
                }
            }
            // End minus begin equals nBytesLength, so the consumed count equals the declared
            // length.
            nNumberOfBytesConsumed += (Int32)(nEndIndex - nBeginIndex);
        }

        /// <summary>
        /// Reads the value like ParseDirect, then looks up its decimal text in the item map. A
        /// value missing from the map adds no field, although its bytes are still counted as
        /// consumed.
        /// </summary>
        private void ParseRange(String strStatement, Int32 nByteArrStartIndex, ref Int32 nNumberOfBytesConsumed)
        {
            String strFieldName;
            Int32 nBytesLength;
            Dictionary<String, String> dctVarStructure;
            Dictionary<String, String> dctVarHeaderStructure;
            GetRangeBasicStatementInfo(strStatement, out strFieldName, out nBytesLength, out dctVarStructure, out dctVarHeaderStructure);
            Int32 nBeginIndex = nByteArrStartIndex + 1;
            Int32 nEndIndex = nByteArrStartIndex + 1 + nBytesLength;
            string strValue = string.Empty;
            if (strFieldName.Contains("Serial"))
            {
                strValue = DiagnosticPlugin.FormatSerialNumber(CommonMethods.ConvertPartialBytesInToInt(objEventCommandContent.bytearr, nBeginIndex, nBeginIndex + nBytesLength - 1).ToString());
            }
            else
            {
                strValue = CommonMethods.ConvertPartialBytesInToInt(objEventCommandContent.bytearr, nBeginIndex, nBeginIndex + nBytesLength - 1).ToString();
            }
            string result;
            if (dctVarStructure != null && dctVarStructure.ContainsKey(Convert.ToInt32(strValue).ToString()))
            {
                result = dctVarStructure[Convert.ToInt32(strValue).ToString()];
                this.objEventEntitiesResult.AddField(strFieldName, result);
            }
            // A header match renames the event. EventManager then overwrites that name whenever
            // the command's XML name does not start with '@'.
            if (dctVarHeaderStructure != null && dctVarHeaderStructure.ContainsKey(Convert.ToInt32(strValue).ToString()))
            {
                this.objEventEntitiesResult.EventName = dctVarHeaderStructure[Convert.ToInt32(strValue).ToString()];
            }
            nNumberOfBytesConsumed += (Int32)(nEndIndex - nBeginIndex);
        }

        /// <summary>
        /// The statement format is "name;length;...". With fewer than two parts the name stays
        /// empty and the length 0, so the direct parse reads nothing and consumes nothing.
        /// </summary>
        private void GetDirectBasicStatementInfo(String strStatement, out String strFieldName, out Int32 nBytesLength)
        {
            strFieldName = string.Empty;
            nBytesLength = 0;
            String[] str = strStatement.Split(';');
            if (str != null && str.Length >= 2)
            {
                // Any '$' in the name triggers the lookup of "$LoopCounter". Outside a loop that
                // key does not exist yet and the dictionary throws KeyNotFoundException.
                if (str[0].Contains("$"))
                {
                    strFieldName = str[0].Replace(EventParser.LOOPCOUNTER, dctUserDefVariables[strLoopCounterVariable]);
                }
                else
                {
                    strFieldName = str[0];
                }
                nBytesLength = Convert.ToInt32(str[1]);
            }
        }

        /// <summary>
        /// Builds the value-to-text map and the value-to-event-name map for one range statement.
        /// Both maps are returned empty, never null, when the statement defines none.
        /// </summary>
        private void GetRangeBasicStatementInfo(String strStatement, out String strFieldName, out Int32 nBytesLength, out Dictionary<String, String> dctVarStructure, out Dictionary<String, String> dctVarHeaderStructure)
        {
            strFieldName = string.Empty;
            nBytesLength = 0;
            dctVarStructure = new Dictionary<String, String>();
            dctVarHeaderStructure = new Dictionary<String, String>();
            String[] str = strStatement.Split(';');
            if (str != null && str.Length >= 2)
            {
                if (str[0].Contains("$"))
                {
                    strFieldName = str[0].Replace(EventParser.LOOPCOUNTER, dctUserDefVariables[strLoopCounterVariable]);
                }
                else
                {
                    strFieldName = str[0];
                }
                nBytesLength = Convert.ToInt32(str[1]);
                Int32 nIndex = 0;
                // When the third element holds ':', the fourth gives the number of {key:value}
                // items that follow from index 4. For example a count of 2 reads str[4] and str[5]
                // and leaves nIndex at 5.
                if (str[2].Contains(":"))
                {
                    // TYPES 2 & 4 (actual varstructure needed
                    Int32 nItemsInVarStructure = Convert.ToInt32(str[3]);
                    dctVarStructure = new Dictionary<string, string>();
                    for (Int32 i = 4; i < (4 + nItemsInVarStructure); i++)
                    {
                        String[] strStructureItem = str[i].Trim('{', '}').Split(':');
                        // A repeated key makes Dictionary.Add throw, which fails the event.
                        dctVarStructure.Add(strStructureItem[0], strStructureItem[1]);
                        nIndex = i;
                    }
                }
                // Moves to the element after the last item. With no items nIndex becomes 1.
                nIndex++;
                // A following element starting with '%' carries the header map, which ParseRange
                // uses to set the event name.
                if (nIndex < str.Length && str[nIndex] != null && str[nIndex].StartsWith("%"))
                {
                    // Types 3 & 4 (varheaderstructure needed)
                    dctVarHeaderStructure = new Dictionary<string, string>();
                    String strHeaderDef = str[nIndex];
                    Int32 nIndexOfBrace = strHeaderDef.IndexOf('{');
                    // Everything from the first '{' is kept. For example "%X%{1:A,2:B}" gives
                    // "{1:A,2:B}", which is trimmed and split on ',' into the pairs 1:A and 2:B.
                    String strDefCopy = strHeaderDef.Substring(nIndexOfBrace, strHeaderDef.Length - nIndexOfBrace);
                    String[] strOriginalHeaderParams = strDefCopy.Trim(new char[] { '{', '}' }).Split(',');
                    foreach (String strOriginalHeaderParam in strOriginalHeaderParams)
                    {
                        if (strOriginalHeaderParam.Contains(":"))
                        {
                            dctVarHeaderStructure.Add(strOriginalHeaderParam.Trim('{', '}').Split(':')[0], strOriginalHeaderParam.Trim(new char[] { '{', '}' }).Split(':')[1]);
                        }
                    }
                }
            }
        }
    }
}
