/*
 * Decodes one raw event byte array into an EventEntities list of named fields, using text
 * statements from objEventCommandContent.objEventCommandXMLFields.OtherFields. GetEventEntity
 * splits those statements into groups, which are single lines or #Start…#End loop blocks, and
 * parses them in order. Each group reads bytes just after a shared running index and reports how
 * many it consumed, so the next group starts where the last one stopped. Plain groups go through
 * ParseCurrentStatements to ParseDirect, ParseRange or ParseLoop, while some command IDs and group
 * positions go to ParseSpecial, which decodes bit fields and repeated records itself. Variables
 * set by #Define statements and the loop counter live in dctUserDefVariables on the instance, so a
 * loop's count must be defined by an earlier statement. After parsing, commands 19 and 13 get a
 * rewrite pass that tags serial fields with SLC labels and drops marker keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.PresentationLayer.Diagnostics;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics;
using PopupMessages____MOVED = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Holds the state of parsing one byte array: the content it was built with, the result being
    /// filled, user variables and the last AV base values. Calling GetEventEntity again on the same
    /// instance rebuilds the result but keeps variables already defined, because ParseDirect only
    /// adds a variable whose name is new.
    /// </summary>
    public class EventParser
    {
        #region "--- Constants ---"

        /// <summary>
        /// Marker for a statement whose decoded value must also be stored as a named variable.
        /// ParseDirect reads the name from the third ';' token of such a statement, and
        /// GetStatementType uses the marker to pick the kinds with a variable definition.
        /// </summary>
        public const string DEFINE = "#Define";
        /// <summary>
        /// Opening marker of a loop block. GetFieldsGroups puts every line from one containing this
        /// marker up to the first later line containing END into one group, so loop blocks cannot
        /// nest.
        /// </summary>
        public const string START = "#Start";
        /// <summary>
        /// Closing marker of a loop block; a START with no END after it makes GetFieldsGroups throw
        /// EVENTS_DATA_ERROR before any bytes are read.
        /// </summary>
        public const string END = "#End";
        /// <summary>
        /// Placeholder in field names that the two Get…BasicStatementInfo methods replace with the
        /// current pass value. It is also the dictionary key under which UpdateLoopCounter stores
        /// that value, and ParseLoop strips "#Start:" plus this text plus "=" from the loop header
        /// line.
        /// </summary>
        public const string LOOPCOUNTER = "$LoopCounter";

        #endregion

        #region "--- Variables ---"

        /// <summary>
        /// Source of both the statement list and the raw bytes (bytearr); every parse step indexes
        /// bytearr directly, so it is read throughout each parse.
        /// </summary>
        private EventCommandContent objEventCommandContent = null;
        /// <summary>
        /// Text form of bytearr[0], read by ParseLoop to decide whether loop passes run downward
        /// (for "19" and "13") or upward.
        /// </summary>
        private string m_EventId;

        /// <summary>
        /// Variables created by #Define statements, keyed by name without '%', plus the loop
        /// counter entry. Values are the decoded text. A name already present is never overwritten
        /// by ParseDirect, so the first definition made on this instance wins; ParseLoop reads its
        /// pass count from here.
        /// </summary>
        private Dictionary<string, string> dctUserDefVariables = new Dictionary<string, string>();
        /// <summary>
        /// Key used for the loop counter entry in dctUserDefVariables.
        /// </summary>
        private string strLoopCounterVariable = LOOPCOUNTER;

        #endregion

        #region "--- Properties ---"

        /// <summary>
        /// Result of the latest GetEventEntity call. It is replaced at the start of each call and
        /// filled in place by every parse method, so those methods depend on it having been created
        /// first.
        /// </summary>
        public EventEntities objEventEntitiesResult = null;

        /// <summary>
        /// AV base values decoded from the most recent AV battery or config byte. They are passed
        /// by ref to UtilitySupport.ParseAVBaseData and then to SetAVBaseValues, so they carry over
        /// from one statement to the next on this instance.
        /// </summary>
        public AVBaseBatteryInfo AVBaseBatteryVal;
        public AVBaseConfig1 AVBaseCnfg1;
        public AVBaseConfig2 AVBaseCnfg2;
        
        #endregion

        #region "--- Constructors ---"

        /// <summary>
        /// Takes the first byte of bytearr as the event ID text; a null content or an empty byte
        /// array throws here. Statements are not read until GetEventEntity runs.
        /// </summary>
        public EventParser(EventCommandContent objParamEventCommandContent)
        {
            objEventCommandContent = objParamEventCommandContent;
            m_EventId = objEventCommandContent.bytearr[0].ToString();
        }

        #endregion

        #region "--- Methods ---"

        /// <summary>
        /// Builds the field list for one event. The command ID passed in names the result and
        /// selects special handling; it is used alongside the ID byte read by the constructor, not
        /// compared with it. Groups are parsed in order from a running byte index, then
        /// command-specific rewriting runs and the same result object is returned.
        /// </summary>
        public EventEntities GetEventEntity(int nCommandID)
        {
            string SLCAddress = "";

            // A fresh result is created on each call, so fields from an earlier call on this
            // instance are not carried over, unlike dctUserDefVariables.
            objEventEntitiesResult = new EventEntities();
            objEventEntitiesResult.EventId = nCommandID.ToString();

            // An unmatched #Start makes this throw before anything is parsed, and the exception
            // leaves this method uncaught.
            List<List<string>> lstCurrentFieldGroups = GetFieldsGroups();
 
            //device lost event handling
            try
            {
                // For the DeviceLost event only the first statement group is kept; its SLC address
                // is decoded from fixed bytes after the loop instead. Enum.Parse accepts any
                // decimal string within range, and any exception it does raise is ignored here so
                // other events still parse.
                if((LiveEventsManager.LiveEvents)
                    System.Enum.Parse(typeof(LiveEventsManager.LiveEvents),nCommandID.ToString())
                    == LiveEventsManager.LiveEvents.DeviceLost)
                    lstCurrentFieldGroups.RemoveRange(1, lstCurrentFieldGroups.Count - 1);
            }
            catch(Exception e)
            {
            }
            // Running count of bytes consumed so far. Each parse method reads from its start index
            // plus one, because byte 0 holds the event ID. Example: a first group of 4 bytes reads
            // bytearr[1] to bytearr[4], and the next group gets start index 4 and reads from
            // bytearr[5].
            int nByteArrCurrIndex = 0;
           for (int i = 0; i < lstCurrentFieldGroups.Count; i++)
            {
                int nNumberOfBytesConsumedInThisParse = 0;
                // Commands 85, 80, 88 and 89 are decoded by custom code for every group, and
                // commands 26 and 8 only for group index 1; all other groups use the
                // statement-driven parsers.
                if (NeedSpecialHandling(nCommandID, i))
                {
                    ParseSpecial(nCommandID,
                                i,
                                lstCurrentFieldGroups[i],
                                nByteArrCurrIndex,
                                ref nNumberOfBytesConsumedInThisParse);
                }
                else
                {
                    // The consumed count is passed by ref and starts at 0 for each group, so the
                    // value after the call is exactly what this group used.
                    ParseCurrentStatements(lstCurrentFieldGroups[i], nByteArrCurrIndex, ref nNumberOfBytesConsumedInThisParse);
                }
                
                // A group that reports zero bytes leaves the index where it was, so the next group
                // reads the same bytes again.
                if (nNumberOfBytesConsumedInThisParse > 0)
                    nByteArrCurrIndex += nNumberOfBytesConsumedInThisParse;

               // ParseSpecial decodes every record of command 80 while handling its first group,
               // so later groups are not parsed.
               if (nCommandID == 80)
                   break;
            }

            //device lost event handling
            if ((LiveEventsManager.LiveEvents)
                System.Enum.Parse(typeof(LiveEventsManager.LiveEvents), nCommandID.ToString())
                == LiveEventsManager.LiveEvents.DeviceLost)
            {

                // The SLC number is byte 6, and the M/D prefix comes from the top bit of byte 7:
                // the byte is written in binary and left-padded to eight digits, and a leading '1'
                // gives "M:". Example: byte 7 = 133 is "10000101", so the field reads "M:" plus
                // byte 6; byte 7 = 5 pads to "00000101" and gives "D:".
                SLCAddress = objEventCommandContent.bytearr[6].ToString();
                var L = Convert.ToString((objEventCommandContent.bytearr[7]), 2);
                var M = 8 - L.Length;
                for (int i = 0; i < M; i++)
                {
                    L = "0" + L;
                }
                // The field is added after all groups, so it comes last in the result.
                objEventEntitiesResult.AddField("SLC Address",
                    (L[0].ToString().Equals("1") ? "M:" : "D:") + SLCAddress);
            }

            // Command 19 rewriting relies on the field order produced by the parse: field 0, then
            // seven slot-number fields, then up to fifty SLC value fields, as the inline notes
            // below mark.
            if (nCommandID == 19)
            {            
                List<string> lstAppendedSLCs = new List<string>();
                int nAppendedSLCs = 0;
                // Any exception inside this block, such as a slot field that int.Parse cannot
                // read, is swallowed, and the partly edited result is still returned.
                try
                {
                    // Keys collected here are removed from the result further down.
                    List<string> lstParentKeysToKeep = new List<string>();
                    string strSerialKey = "Serial ";
                    string strDeviceSLCKeyPrefix = string.Empty;
                    string strParentKey = "Parent";
                    int iValue = 0;
                    List<string> lstKeyValueToReplace;

                    // With no fields the collection and cleanup steps are skipped, but the slot
                    // count is still written below.
                    if (objEventEntitiesResult != null && objEventEntitiesResult.Fields.Count > 0)
                    {
                        List<int> lstSlotNumbers = new List<int>();
                        int i = 0;
                        foreach (var item in objEventEntitiesResult.Fields)
                        {
                            // Position counter over the enumerated fields: position 0 is skipped,
                            // positions 1 to 7 feed lstSlotNumbers, and positions 8 to 57 are
                            // collected as SLC values, so at most fifty are taken.
                            if (i == 0) // Operational Mode
                                i++;
                            else if (i < 8) // Slot Number
                            {
                                lstSlotNumbers.Add(int.Parse(item.Value));
                                i++;
                            }
                            else // SLCs
                            {
                                if (i > 57) // 7+50
                                    break;
                                lstAppendedSLCs.Add(item.Value);
                                i++;
                            }
                        }
                        // Counts SLC values that do not contain "255" and prefixes each with its
                        // slot label. Contains is a substring test, so any value with those three
                        // digits anywhere is left out of the count. GetSLCPrefix gets the position
                        // plus five along with the slot numbers; example: the third value (j = 2)
                        // is passed 7 and becomes "SLC " + prefix + ":" + value.
                        nAppendedSLCs = 0;
                        for (int j = 0; j < lstAppendedSLCs.Count; j++)
                        {
                            if (!lstAppendedSLCs[j].Contains("255"))
                                nAppendedSLCs++;
                            lstAppendedSLCs[j] = "SLC " + UtilitySupport.GetSLCPrefix(j + 5, lstSlotNumbers) + ":" + lstAppendedSLCs[j];
                        }

                         // Removes every key containing the marker text. The foreach is left right
                         // after each Remove, because enumeration cannot continue over a changed
                         // collection, and ContainsSpecialString drives another pass until no such
                         // key remains.
                         while (ContainsSpecialString(objEventEntitiesResult, ToolGlobals.strUniqueSLCRecognition))
                        {
                            foreach (var item in objEventEntitiesResult.Fields)
                            {
                                if (item.Key.Contains(ToolGlobals.strUniqueSLCRecognition))
                                {
                                    objEventEntitiesResult.Fields.Remove(item.Key);
                                    break;
                                }
                            }  
                        }

                         // Same one-at-a-time removal, for keys containing this second marker
                         // text.
                         string strUniqueSLCRecognition = "Temp_CLS";

                         while (ContainsSpecialString(objEventEntitiesResult, strUniqueSLCRecognition))
                         {
                             foreach (var item in objEventEntitiesResult.Fields)
                             {
                                 if (item.Key.Contains(strUniqueSLCRecognition))
                                 {
                                     objEventEntitiesResult.Fields.Remove(item.Key);
                                     break;
                                 }
                             }
                         }

                        // Finds serial fields whose value is "0" and parent fields whose key
                        // contains the part of that serial key before its first '-'. A parent
                        // field is only caught if it is enumerated after its matching serial
                        // field, since the prefix is set when the serial is seen.
                        foreach (var item in objEventEntitiesResult.Fields)
                        {
                            if (item.Key.Contains(strSerialKey))
                            {
                                if (item.Value.Equals("0"))
                                {
                                    lstParentKeysToKeep.Add(item.Key);
                                    // A serial key with no '-' makes IndexOf return -1 and
                                    // Substring throw, which ends the rewriting through the catch
                                    // below.
                                    strDeviceSLCKeyPrefix = item.Key.Substring(0, item.Key.IndexOf("-"));
                                }                              
                            }
                            else if (item.Key.Contains(strParentKey))
                            {
                                if (!string.IsNullOrEmpty(strDeviceSLCKeyPrefix) && (item.Key.Contains(strDeviceSLCKeyPrefix)))
                                {    
                                    lstParentKeysToKeep.Add(item.Key);
                                }                                
                            }
                        }
                    }

                    //removing
                    for (int i = 0; i < lstParentKeysToKeep.Count; i++)
                    {
                        // Each collected key is checked first, since a key may have been collected
                        // more than once and be gone after its first removal.
                        if (objEventEntitiesResult.Fields.ContainsKey(lstParentKeysToKeep[i]))
                            objEventEntitiesResult.Fields.Remove(lstParentKeysToKeep[i].ToString());
                    }

                    // Writes the number of SLC values counted above, adding the key if it does not
                    // exist yet.
                    objEventEntitiesResult.Fields["Number of Slots"] = nAppendedSLCs.ToString();


                    // Appends the next labelled SLC entry to each remaining serial field, in
                    // enumeration order. Updates are gathered as key/value pairs first and applied
                    // afterwards, because writing through the indexer during the foreach would
                    // change the collection being enumerated. Example: serial value "1234" with
                    // first entry "SLC <prefix>:12" becomes "1234, SLC <prefix>:12".
                    iValue = 0;
                    lstKeyValueToReplace = new List<string>();
                    foreach (var item in objEventEntitiesResult.Fields)
                    {
                        if (item.Key.Contains(strSerialKey))
                        {
                            lstKeyValueToReplace.Add(item.Key);
                            lstKeyValueToReplace.Add(item.Value + ", " + lstAppendedSLCs[iValue++]);
                        }
                    }
                    // The list alternates key and new value, so it is read in steps of two.
                    for (int i = 0; i < lstKeyValueToReplace.Count; i += 2)
                    {
                        objEventEntitiesResult.Fields[lstKeyValueToReplace[i]] = lstKeyValueToReplace[i + 1];
                    }
                }
                catch (Exception)
                {

                }
            }
            else if (nCommandID == 13)
            {                
                // Command 13 gets the same SLC collection, labelling and marker removal as command
                // 19, but no keys are removed by value, no slot count is written and no entries
                // are counted.
                List<string> lstAppendedSLCs = new List<string>();
                try
                {
                    string strSerialKey = "Serial ";
                     int iValue = 0;
                    List<string> lstKeyValueToReplace;

                    if (objEventEntitiesResult != null && objEventEntitiesResult.Fields.Count > 0)
                    {
                        List<int> lstSlotNumbers = new List<int>();
                        int i = 0;
                        foreach (var item in objEventEntitiesResult.Fields)
                        {
                            if (i == 0) // Operational Mode
                                i++;
                            else if (i < 8) // Slot Number
                            {
                                lstSlotNumbers.Add(int.Parse(item.Value));
                                i++;
                            }
                            else // SLCs
                            {
                                if (i > 57) // 7+50
                                    break;
                                lstAppendedSLCs.Add(item.Value);
                                i++;
                            }
                        }
                       
                        for (int j = 0; j < lstAppendedSLCs.Count; j++)
                        {
                            lstAppendedSLCs[j] = "SLC " + UtilitySupport.GetSLCPrefix(j + 5, lstSlotNumbers) + ":" + lstAppendedSLCs[j];
                        }

                        while (ContainsSpecialString(objEventEntitiesResult, ToolGlobals.strUniqueSLCRecognition))
                        {
                            foreach (var item in objEventEntitiesResult.Fields)
                            {
                                if (item.Key.Contains(ToolGlobals.strUniqueSLCRecognition))
                                {
                                    objEventEntitiesResult.Fields.Remove(item.Key);
                                    break;
                                }
                            }  
                        }


                        string strUniqueSLCRecognition = "Temp_CLS";

                        while (ContainsSpecialString(objEventEntitiesResult, strUniqueSLCRecognition))
                        {
                            foreach (var item in objEventEntitiesResult.Fields)
                            {
                                if (item.Key.Contains(strUniqueSLCRecognition))
                                {
                                    objEventEntitiesResult.Fields.Remove(item.Key);
                                    break;
                                }
                            }
                        }
                    }
 

                    // Same pairing as for command 19: each serial field gets the next labelled SLC
                    // entry appended after ", ".
                    iValue = 0;
                    lstKeyValueToReplace = new List<string>();
                    foreach (var item in objEventEntitiesResult.Fields)
                    {
                        if (item.Key.Contains(strSerialKey))
                        {
                            lstKeyValueToReplace.Add(item.Key);
                            lstKeyValueToReplace.Add(item.Value + ", " + lstAppendedSLCs[iValue++]);
                        }
                    }
                    for (int i = 0; i < lstKeyValueToReplace.Count; i += 2)
                    {
                        objEventEntitiesResult.Fields[lstKeyValueToReplace[i]] = lstKeyValueToReplace[i + 1];
                    }
                }
                catch
                {

                }
            }

            return objEventEntitiesResult;
        }

        /// <summary>
        /// Substring test over field keys that returns true on the first match. An exception while
        /// enumerating, such as a null result or null fields, yields false, which also ends the
        /// removal loops that call this.
        /// </summary>
        public bool ContainsSpecialString(EventEntities objEventEntities,string strUniqueSLCRecognition)
        {
            try
            {
                foreach (var item in objEventEntities.Fields)
                {
                    if (item.Key.Contains(strUniqueSLCRecognition))
                        return true;
                } 

            }
            catch
            {

            }
            return false;
        }

        private List<string> GetAppendedSLCs(ref EventEntities objEventEntities_Param)
        {
            return new List<string>();
        }
         

        /// <summary>
        /// Group index is zero-based, so index 1 is the second group produced by GetFieldsGroups.
        /// </summary>
        private bool NeedSpecialHandling(int nCommandID, int nGroupIndex)
        {
            return nCommandID == 85
                || (nCommandID == 26 && nGroupIndex==1) //Diagnostic Values Event
                || (nCommandID == 8 && nGroupIndex == 1) //Device State Event 
                || nCommandID == 80 //Troubles
                 || nCommandID == 88
                 || nCommandID == 89;
        }

        /// <summary>
        /// Splits OtherFields into groups: each line is its own group unless it contains START, in
        /// which case it and every line up to the first later one containing END form one group.
        /// Example: lines A, #Start…, B, C, #End, D give [A], [#Start…, B, C, #End], [D]. The
        /// search starts at the START line itself, so a line holding both markers forms a group of
        /// one. Null content or a null list gives no groups.
        /// </summary>
        private List<List<string>> GetFieldsGroups()
        {
            List<List<string>> lstFieldGroups = new List<List<string>>();
            List<string> lstFieldGroup = new List<string>();
            if (objEventCommandContent != null &&
                objEventCommandContent.objEventCommandXMLFields != null &&
                objEventCommandContent.objEventCommandXMLFields.OtherFields != null)
            {
                for (int nIndexEvent = 0; nIndexEvent < objEventCommandContent.objEventCommandXMLFields.OtherFields.Count; nIndexEvent++)
                {
                    string strStatement = objEventCommandContent.objEventCommandXMLFields.OtherFields[nIndexEvent];

                    // Every group is a new list, so ParseLoop can edit a group's lines without
                    // touching OtherFields.
                    if (IsALoopStarter(strStatement))
                    {
                        int nTypeLastIndex = -1;
                        bool isLoopfinishingFound = false;
                        for (int nIndexEventLoopSearch = nIndexEvent; nIndexEventLoopSearch < objEventCommandContent.objEventCommandXMLFields.OtherFields.Count; nIndexEventLoopSearch++)
                        {
                            string strStatementLoopSearch = objEventCommandContent.objEventCommandXMLFields.OtherFields[nIndexEventLoopSearch];

                            if (IsALoopFinisher(strStatementLoopSearch))
                            {
                                isLoopfinishingFound = true;

                                nTypeLastIndex = nIndexEventLoopSearch;

                                break;
                            }
                        }
                        if (isLoopfinishingFound)
                        {
                            lstFieldGroup = new List<string>();
                            for (int loopIndex = nIndexEvent; loopIndex <= nTypeLastIndex; loopIndex++)
                            {
                                lstFieldGroup.Add(objEventCommandContent.objEventCommandXMLFields.OtherFields[loopIndex]);
                            }
                            // Jumps to the END line; the for increment then moves past it to the
                            // next line.
                            nIndexEvent = nTypeLastIndex;

                            lstFieldGroups.Add(lstFieldGroup);
                        }
                        else
                        {
                            // A START with no later END stops the whole parse.
                            throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                        }
                    }
                    else
                    {
                        lstFieldGroup = new List<string>();
                        lstFieldGroup.Add(objEventCommandContent.objEventCommandXMLFields.OtherFields[nIndexEvent]);
                        lstFieldGroups.Add(lstFieldGroup);
                    }
                }
            }
            return lstFieldGroups;
        }

        /// <summary>
        /// Substring test, so START anywhere in the line counts.
        /// </summary>
        private bool IsALoopStarter(string str)
        {
            if (str.Contains(START))
                return true;
            return false;
        }

        /// <summary>
        /// Substring test, so END anywhere in the line counts.
        /// </summary>
        private bool IsALoopFinisher(string str)
        {
            if (str.Contains(END))
                return true;
            return false;
        }

        /// <summary>
        /// Wraps one statement in a list so loop bodies reuse the dispatch in
        /// ParseCurrentStatements; a line inside a loop is therefore always classified as a single
        /// statement.
        /// </summary>
        private void ParseCurrentStatement(string strStatement,
                                            int nByteArrStartIndex,
                                            ref int nNumberOfBytesConsumed)
        {
            List<string> lstStatement = new List<string>();
            lstStatement.Add(strStatement);
            ParseCurrentStatements(lstStatement, nByteArrStartIndex, ref nNumberOfBytesConsumed);
        }


        private string GetSLCAddressBySerialNumber(string strSerialNumber)
        {
            if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
            {
                for (int i = 0 ; i < WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; i++)
                {
                    if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1] != null &&
                        WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumber))
                    {
                        return WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][2].ToString();
                    }
                } 
            }
            return string.Empty;
        }



        /// <summary>
        /// Custom decoders chosen by command ID. Each branch adds fields to objEventEntitiesResult;
        /// all but the command 88 branch also set the consumed count, and 88 leaves it unchanged.
        /// Several branches read fixed positions of bytearr instead of the start index passed in.
        /// </summary>
        private void ParseSpecial(int nCommandID,
                                int nGroupIndex, 
            List<string> strarrStatements,
                                int nByteArrStartIndex,
                                ref int nNumberOfBytesConsumed)
        {
            string SLCAddress = "";
            string strFieldName = string.Empty;
            string strFieldValue = string.Empty;

            // Reads the status byte just after the group start and builds one text from seven
            // bits, each choosing an open or a normal string. Example: 0x05 selects channels 1 and
            // 3 open, and channels 2 and 4, both rails and fire inhibition normal.
            if (nCommandID == 26 && nGroupIndex == 1) // Diagnostic Values Event
            {
                // change related with device battery

                byte nDeviceBatteryStatus = Convert.ToByte(objEventCommandContent.bytearr[nByteArrStartIndex + 1]);
                string strVal = string.Empty;

                if ((nDeviceBatteryStatus & 0x01) >= 1)
                {
                    strVal += ControlStrings.CHANNEL1_OPEN_CKT;
                }
                else
                {
                    strVal += ControlStrings.CHANNEL1_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x02) >= 1)
                {
                    strVal += ControlStrings.CHANNEL2_OPEN_CKT;
                }
                else
                {
                    strVal += ControlStrings.CHANNEL2_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x04) >= 1)
                {
                    strVal += ControlStrings.CHANNEL3_OPEN_CKT;
                }
                else
                {
                    strVal += ControlStrings.CHANNEL3_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x08) >= 1)
                {
                    strVal += ControlStrings.CHANNEL4_OPEN_CKT;
                }
                else
                {
                    strVal += ControlStrings.CHANNEL4_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x10) >= 1)
                {
                    strVal += ControlStrings.RAIL1_OPEN_CKT;
                }
                else
                {
                    strVal += ControlStrings.RAIL1_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x20) >= 1)
                {
                    strVal += ControlStrings.RAIL2_OPEN_CKT1;
                }
                else
                {
                    strVal += ControlStrings.RAIL2_NORMAL_CKT;
                }

                if ((nDeviceBatteryStatus & 0x40) >= 1)
                {
                    strVal += ControlStrings.DEVICE_FIRE_INHIBITION_OPEN;
                }
                else
                {
                    strVal += ControlStrings.DEVICE_FIRE_INHIBITION_NORMAL;
                }
 
                // Removes any commas at the start of the joined text.
                strVal = strVal.TrimStart(new char[] { ',' });

                objEventEntitiesResult.AddField("Device Battery Status", strVal);
                // Only the one status byte is counted, so the next group starts right after it.
                nNumberOfBytesConsumed = 1;
            
            }
            else if (nCommandID == 8)
            {
                // First parses the group the normal way, then rewrites STATE fields in place from
                // the decoded numbers.
                byte nTempCount = objEventCommandContent.bytearr[1];
                ParseCurrentStatements(strarrStatements, nByteArrStartIndex, ref nNumberOfBytesConsumed);

                // change relates with device state
                string strVal;
                string strDeviceSerialNumber = string.Empty;
                bool isLedOn;
                bool isActiveFireAlarm;
                int nDeviceState;

                // Copies the result so its keys can be enumerated while the original is updated;
                // writing to the collection being enumerated would break the foreach.
                EventEntities objEventEntities_Temp = new EventEntities();
                objEventEntities_Temp.EventId = objEventEntitiesResult.EventId;
                objEventEntities_Temp.EventName = objEventEntitiesResult.EventName;
                objEventEntities_Temp.TimeStamp = objEventEntitiesResult.TimeStamp;
                foreach (string item in objEventEntitiesResult.Fields.Keys)
                {
                    objEventEntities_Temp.Fields.Add(item, objEventEntitiesResult.Fields[item]);

                }
                // A key starting with "Device" sets the serial used for every STATE key after it,
                // so each device field must come before its state fields. Before any such key the
                // serial is empty.
                foreach (string item in objEventEntities_Temp.Fields.Keys)
                {
                    if (item.StartsWith("Device"))
                    {
                        strDeviceSerialNumber = objEventEntities_Temp.Fields[item];                        
                    }
                    else if (item.StartsWith("STATE"))
                    {
                        // The node type comes from the serial number through DiagnosticPlugin and
                        // CommonMethods, so the same state byte reads differently on different
                        // device types.
                        NodeType eNodeType = CommonMethods.GetNodeTypeFromBroaderRangeTypes(
                                                (NodeTypeBroaderRange)(DiagnosticPlugin.GetDeviceTypeFromSerialNumber(strDeviceSerialNumber))
                                                    );

                        // The STATE field holds the decimal text produced by the normal parse; a
                        // non-numeric value, or one outside 0 to 255, makes Convert.ToByte throw
                        // out of this method.
                        byte nDeviceStateInfo = Convert.ToByte(objEventEntities_Temp.Fields[item]);

                        strVal = string.Empty;
                        isLedOn = false;
                        isActiveFireAlarm = false;

                        // Bit 7 is the LED flag, bit 6 the fire-alarm flag and the low six bits
                        // the state. Example: 0xC3 (195) gives LED on, fire alarm on and state 3.
                        isLedOn = ((nDeviceStateInfo & (0x80)) >= 1);
                        isActiveFireAlarm = ((nDeviceStateInfo & (0x40)) >= 1);
                        nDeviceState = nDeviceStateInfo & 0x3F;

                        #region device state
                        switch (eNodeType)
                        {
                            case NodeType.Smoke_Detector:
                            case NodeType.SmokeModel64:  
                                {

                                    // For smoke types, state 4 alone gives the LED string, while
                                    // state 3 gives it only when the LED bit is set; the fire
                                    // string depends only on bit 6.
                                    strVal += isLedOn && (nDeviceState == 3 || nDeviceState==4) ? ControlStrings.DETECTOR_LED_ON :
                                              nDeviceState == 4 ? ControlStrings.DETECTOR_LED_ON : string.Empty;
                                    strVal += isActiveFireAlarm  ? ControlStrings.DETECTOR_FIRE_ON : "";
                                } //end of smoke specific

                                break;

                                #region avbase related

                            case NodeType.SpeakerStrobe:     
                            case NodeType.SpeakerStrobeModel64:
                            case NodeType.AVShell:
                                {
                                    // For these types only states 7, 8 and 9 produce text; the LED
                                    // and fire bits are not used.
                                    if (nDeviceState == 7)
                                    {
                                        strVal += ControlStrings.SS_O0_ACTIVE;
                                    }
                                    else if (nDeviceState == 8)
                                    {
                                        strVal += ControlStrings.SS_O1_ACTIVE;
                                    }
                                    else if (nDeviceState == 9)
                                    {
                                        strVal += ControlStrings.SS_O2_ACTIVE;
                                    }
                                    
                                }//end of avbase specific                   

                                break;

                                #endregion avbase related

                              
                            default:
                                {
                                    // Other types show the LED and fire strings from the flags,
                                    // and the normal text only for state 2.
                                    strVal += isLedOn ? ControlStrings.LED_ON : string.Empty;
                                    strVal += isActiveFireAlarm ? ControlStrings.FIRE_ALARM_STATUS_ON : string.Empty;
                                    if (nDeviceState == 2)
                                    {
                                        strVal += ControlStrings.DEVICE_STATE_NORMAL;
                                    }
                                    break;
                                } //end of default     
                        }//end of switch

                        // If nothing was selected, the field keeps the raw number instead of an
                        // empty text.
                        if (strVal.Trim() != string.Empty)
                        {
                            strVal = strVal.TrimStart(new char[] { ',' });
                            objEventEntitiesResult.Fields[item] = strVal;
                        }

                        #endregion device state

                    }

                }//end of foreach



            }
            else if (nCommandID == 80) //Troubles
            {
                // Trouble records start at byte 2, six bytes apart, with their count in byte 1.
                // Record i reads its serial from the four bytes starting at 2 + 6i, the D/M test
                // and slot number both from 2 + 6i + 4, and the trouble code from 2 + 6i + 5.
                // Example: for i = 1 the serial is bytes 8 to 11 and the code is byte 13.
                int nTempCount = (int)objEventCommandContent.bytearr[1];
                for (int i = 0; i < nTempCount; i++)
                {
                    string strDeviceSerialNumber = DiagnosticPlugin.FormatSerialNumber(CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr, 2 + 6 * i, (2 + 6 * i) + 3).ToString());
                    // The SLC number comes from EventManager.indexToSlcAddressMapping, keyed by
                    // the formatted serial.
                    if (EventManager.indexToSlcAddressMapping.ContainsKey(strDeviceSerialNumber))
                    {
                        SLCAddress = EventManager.indexToSlcAddressMapping[strDeviceSerialNumber];
                    }
                    // A zero at record offset 4 gives the "D:" prefix and any other value "M:".
                    if ((objEventCommandContent.bytearr.Length>6)
                        && ( objEventCommandContent.bytearr[2 + (6 * i) + 4] == 0))
                        SLCAddress = "D:" + SLCAddress;
                    else
                        SLCAddress = "M:" + SLCAddress;

                    // Serial, slot and address fields are added for every record before the
                    // trouble is decoded.
                    objEventEntitiesResult.AddField(ControlStrings.DEVICE_SERIAL_NUMBER, strDeviceSerialNumber);
                    objEventEntitiesResult.AddField("Slot Number", objEventCommandContent.bytearr[2 + (6 * i) + 3 + 1].ToString());
                    objEventEntitiesResult.AddField("SLC Address", SLCAddress);

                    // The top bit of the code marks the trouble active and the low seven bits
                    // select the message. Example: 0x83 (131) gives message 3 with status Active,
                    // and 0x03 the same message Inactive.
                    byte troubleCode = objEventCommandContent.bytearr[2 + (6 * i) + 3 + 1 + 1];
                    int troubleMsg = troubleCode % 128;
                    // Messages 1 to 7 are decoded here. Any other value, including 0, goes to the
                    // AV module check below from version 3 on; on older versions the record keeps
                    // only its serial, slot and address fields.
                    if (troubleMsg >= 1 && troubleMsg <= 7)
                    {
                        // Without version 2 the low-battery trouble is shown as a type and a
                        // status from the code byte. With version 2 the radio battery text is
                        // taken instead from the low four bits (% 16) of the trailing byte, and no
                        // status field is added; a nibble with no case shows "-".
                        if ((TroubleMessages)troubleMsg ==              TroubleMessages.LOW_BATTERY_TROUBLE)
                        {
                            //LowBattery
                            if (!ToolGlobals.bIsVersion2)
                            {
                                objEventEntitiesResult.AddField("Trouble Type", "Low Battery");
                                objEventEntitiesResult.AddField("Trouble Status", troubleCode >= 128 ? "Active" : "Inactive");
                            }
                            else
                            {
                                // v2.3+: the battery code is the event's one trailing byte after the records
                                switch (objEventCommandContent.bytearr[2 + (6 * nTempCount)] % 16)
                                {
                                    case (int)BatteryLifeMessages.NONE:
                                        objEventEntitiesResult.AddField("Radio Battery status", "-");
                                        break;

                                    case (int)BatteryLifeMessages.LOW:
                                        objEventEntitiesResult.AddField("Radio Battery status", "Low");
                                        break;

                                    case (int)BatteryLifeMessages.LESSTHAN_6_MONTHS:
                                        objEventEntitiesResult.AddField("Radio Battery status", "Less than 6 months");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_6_MONTHS:
                                        objEventEntitiesResult.AddField("Radio Battery status", "More than 6 months");
                                        break;

                                    case (int)BatteryLifeMessages.TWO_YEARS:
                                        objEventEntitiesResult.AddField("Radio Battery status", "2 Years");
                                        break;

                                    case  (int)BatteryLifeMessages.LESS_THAN_4    :				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "0-4 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_4___LESS_THAN_8:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "4-8 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_8___LESS_THAN_12:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "8-12 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_12___LESS_THAN_16:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "12-16 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_16___LESS_THAN_20:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "16-20 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_20___LESS_THAN_24:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "20-24 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_24___LESS_THAN_28:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "24-28 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_28___LESS_THAN_32:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "28-32 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_32___LESS_THAN_36:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "32-36 months remaining");
                                        break;

                                    case (int)BatteryLifeMessages.MORE_THAN_36:				  
                                        objEventEntitiesResult.AddField("Radio Battery status", "More than 36 months");
                                        break;

                                    default:
                                        objEventEntitiesResult.AddField("Radio Battery status", "-");
                                        break;

                                }
                            }
                        }
                        else if ((TroubleMessages)troubleMsg == TroubleMessages.AV_BATTERY_TROUBLE)
                        {
                            //AVBase
                            int iValue = Convert.ToInt32(objEventCommandContent.bytearr[2 + (6 * i) + 3 + 1 + 1 + 2]);

                            // The AV battery byte at record offset 7 is written as binary and
                            // left-padded to eight digits; the first five give the alarm status
                            // and the last three the battery status. Example: 41 pads to
                            // "00101001", so the alarm value is 00101 = 5 and the battery value
                            // 001 = 1, each shown through its enum description.
                            AVBaseBatteryInfo objAVBaseBatteryInfoLocal = new AVBaseBatteryInfo();
                            string decval = UtilitySupport.DecimalToBase(iValue, 2);
                            string strTemp = string.Empty;
                            string strAlarmValue_TRM, strBattValue_TRM;
                            
                            if (decval.Length < 8)
                            {
                                strTemp = string.Empty;
                                int i1 = 8 - decval.Length;
                                for (int j = 0; j < i1; j++)
                                {
                                    strTemp += "0";
                                }
                                decval = strTemp + decval;
                            }
                            strTemp = decval.Substring(0, 5);
                            objAVBaseBatteryInfoLocal.AlarmStatus = (AVBaseBatteryAlarmStatus)Convert.ToInt32(strTemp, 2);
                            strTemp = decval.Substring(5, 3);
                            objAVBaseBatteryInfoLocal.BatteryStatus = (AVBaseBatteryStatus)Convert.ToInt32(strTemp, 2);

                            strBattValue_TRM = ToolGlobals.GetEnumDescription(objAVBaseBatteryInfoLocal.BatteryStatus);
                            strAlarmValue_TRM = ToolGlobals.GetEnumDescription(objAVBaseBatteryInfoLocal.AlarmStatus);


                            // No Trouble Type or Trouble Status field is added for this message,
                            // only the two AV status fields.
                            objEventEntitiesResult.AddField("AV Battery Status:", strBattValue_TRM);
                            objEventEntitiesResult.AddField("AV Alarm Status:", strAlarmValue_TRM);
                        }
                        else
                        {
                            
                                // Remaining messages get a type label and then an Active/Inactive
                                // status from the top bit; a value with no case is shown as "Not
                                // defined".
                                switch ((TroubleMessages)troubleMsg)
                                {
                                    case TroubleMessages.CLASS_A_FAULT:
                                        objEventEntitiesResult.AddField("Trouble Type", "Class A fault");
                                        break;

                                    case TroubleMessages.JAMMING_TROUBLE:
                                        objEventEntitiesResult.AddField("Trouble Type", "Jamming");
                                        break;

                                    case TroubleMessages.TAMPER_TROUBLE:
                                        objEventEntitiesResult.AddField("Trouble Type", "Tamper");
                                        break;

                                    case TroubleMessages.DUPLICATE_ADDRESS:

                                        string strSLCAddress = string.Empty;
                                        if (!string.IsNullOrWhiteSpace(SLCAddress))
                                        {
                                            // SLCAddress carries the M: or D: prefix added above,
                                            // so the split keeps the number after it. Example:
                                            // "D:0" gives "0" and the Address Fault label, while
                                            // "D:12" gives Duplicate Address.
                                            var parts = SLCAddress.Split(':');
                                            if (parts.Length == 2)
                                            {
                                                strSLCAddress = parts[1].Trim(); // M:__ or D:__
                                            }
                                        }


                                        if(strSLCAddress=="0") //0 means address fault, this makes it known that it is a tweak on top of duplicate address trouble. 
                                        {
                                            objEventEntitiesResult.AddField("Trouble Type", "Address Fault"); 
                                        }
                                        else
                                        {
                                            objEventEntitiesResult.AddField("Trouble Type", "Duplicate Address"); 
                                        }
     
                                        break;

                                    case TroubleMessages.WEAK_LINKS:

                                        objEventEntitiesResult.AddField("Trouble Type", "Weak Link"); 

                                        break;

                                    default:
                                        objEventEntitiesResult.AddField("Trouble Type", "Not defined");
                                        break;
                                }
                           

                                objEventEntitiesResult.AddField("Trouble Status", troubleCode >= 128 ? "Active" : "Inactive");

                        }

                    }
                    else if (ToolGlobals.bIsVersion3Onwards)
                    {
                        {
                            // From version 3, a code outside 1 to 7 is read as AV module flags
                            // from record offset 8. Characters of the padded eight-digit binary
                            // text are tested by position: 6 and 7 are the two lowest bits, and 2
                            // and 3 the bits worth 32 and 16. A zero byte adds nothing.
                            int iValue = Convert.ToInt32(objEventCommandContent.bytearr[2 + (6 * i) + 8]);

                            string strTemp = string.Empty;
                            string decval = UtilitySupport.DecimalToBase(iValue, 2);
                            
                            if (decval.Length < 8)
                            {
                                int i1 = 8 - decval.Length;
                                for (int j = 0; j < i1; j++)
                                {
                                    strTemp += "0";
                                }

                                decval = strTemp + decval;
                            }

                            if (!string.IsNullOrEmpty(decval) && iValue != 0)
                            {
                                bool hasMissingAVConfigTrouble =    (!decval.Substring(6, 1).Equals("0"));
                                bool hasMissingAVModuleTrouble    =    (!decval.Substring(7, 1).Equals("0"));
                                bool isAVConfigInvalid =    (!decval.Substring(2, 1).Equals("0"));
                                bool isAVDetected =   (!decval.Substring(3, 1).Equals("0"));


 
                                // A trouble is shown only when its flag and its paired flag
                                // differ, and the config pair is checked first, so at most one
                                // trouble is added per record. Example: 2 ("00000010") gives
                                // Missing AV Configuration, Active; 32 gives the same type,
                                // Inactive; 34 sets both config bits and then checks the module
                                // pair.
                                if(hasMissingAVConfigTrouble!=isAVConfigInvalid)
                                {
                                    objEventEntitiesResult.AddField("Trouble Type", "Missing AV Configuration");
                                    objEventEntitiesResult.AddField("Trouble Status", hasMissingAVConfigTrouble ? "Active" : "Inactive");
                                } 
                                else if(hasMissingAVModuleTrouble!=isAVDetected)
                                {
                                    objEventEntitiesResult.AddField("Trouble Type", "Missing AV Unit");
                                    objEventEntitiesResult.AddField("Trouble Status", hasMissingAVModuleTrouble ? "Active" : "Inactive");
                                }
                                
                                 
                            }
                        }





                    }

                }
                // The count covers the two header bytes and six per record, plus the trailing
                // battery byte with version 2. Example: three records give 20, or 21 with version
                // 2. GetEventEntity stops after this group, so no later group starts from this
                // count.
                nNumberOfBytesConsumed = 2 + (nTempCount * 6);
                if (ToolGlobals.bIsVersion2)
                    nNumberOfBytesConsumed += 1;
                // Rebuilds the shared trouble text from every field of the result, including ones
                // added before this group, as "key: value, " pairs after the heading and ending
                // with a newline. It is reset on each command 80 parse.
                DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage = "Trouble Message";
                foreach (var item in objEventEntitiesResult.Fields.Keys)
                {
                    DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage
                        += item
                        + ": "
                        + objEventEntitiesResult.Fields[item]
                        + ", "
                        ;
                }
                DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage += System.Environment.NewLine;
            }
            else if (nCommandID == 85)
            {
                // Command 85 is read from fixed positions: byte 1 selects the sub-event and byte 2
                // its detail. A detail with no case adds no field, and a sub-event outside 1 to 6
                // adds nothing and consumes nothing.
                if (objEventCommandContent.bytearr[1] == 1) //slot realignment status
                {
                    if (objEventCommandContent.bytearr[2] == 1)
                        objEventEntitiesResult.AddField("Slot Realignment Status", "Success");
                    else if (objEventCommandContent.bytearr[2] == 2)
                        objEventEntitiesResult.AddField("Slot Realignment Status", "Failure");

                    // Each handled sub-event reports one byte consumed, so the next group moves on
                    // by one.
                    nNumberOfBytesConsumed = 1; // surplus
                }
                else if (objEventCommandContent.bytearr[1] == 2)//dma
                {
                    if (objEventCommandContent.bytearr[2] == 1)
                        objEventEntitiesResult.AddField("DMA Error Cause", "Ack not received.");
                    else if (objEventCommandContent.bytearr[2] == 2)
                        objEventEntitiesResult.AddField("DMA Error Cause", "Ack not received by hand shake signal.");
                    else if (objEventCommandContent.bytearr[2] == 3)
                        objEventEntitiesResult.AddField("DMA Error Cause", "Time not available for DMA transfer.");

                    nNumberOfBytesConsumed = 1; // surplus
                }
                else if (objEventCommandContent.bytearr[1] == 3)//gw restart
                {
                    // The restart field is added only when the plugin's bShowGatewayRebootMessage
                    // flag is set; the byte is counted either way.
                    if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage)
                        objEventEntitiesResult.AddField("Gateway Restart", " ");

                    nNumberOfBytesConsumed = 1; // surplus
                }
                else if (objEventCommandContent.bytearr[1] == 4)//power fail
                {
                    objEventEntitiesResult.AddField("Power Fail", " ");

                    nNumberOfBytesConsumed = 1; // surplus
                }
                else if (objEventCommandContent.bytearr[1] == 5)//power fail recovery
                {
                    objEventEntitiesResult.AddField("Power Fail Recovery", " ");

                    nNumberOfBytesConsumed = 1; // surplus
                }
                else if (objEventCommandContent.bytearr[1] == 6)//max gw cnfg data basestation
                {
                    // Only details 0 and 1 add a field; other values still count one byte.
                    if (objEventCommandContent.bytearr[2] == 0)
                        objEventEntitiesResult.AddField("Max Gateway", "Trouble InActive.");
                    else if (objEventCommandContent.bytearr[2] == 1)
                        objEventEntitiesResult.AddField("Max Gateway", "Trouble Active.");

                    nNumberOfBytesConsumed = 1; // surplus
                }



            }

            // Command 88: byte 1 gives the number of passes, and each pass formats a serial from
            // the four bytes at 2 + 6i. The SLC number, its prefix and the two AV config bytes
            // come from fixed positions 6, 7 and 8.
            if (nCommandID == 88)
            {
                int value = objEventCommandContent.bytearr[1];

                for (int i = 0; i < (value); i++)
                {

                    string serialNo = DiagnosticPlugin.FormatSerialNumber(CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr, 2 + 6 * i, (2 + 6 * i) + 3).ToString());
                    objEventEntitiesResult.AddField("Serial Number", serialNo);


                    SLCAddress = objEventCommandContent.bytearr[6].ToString();
                    // Byte 6 divided by 128 is 1 only when its top bit is set, which gives "D:";
                    // otherwise "M:". Example: 5 gives "M:5".
                    objEventEntitiesResult.AddField("SLC Address", 
                        (((objEventCommandContent.bytearr[6] / 128) != 1) ? "M:" : "D:") + SLCAddress);
 
                    // Config bytes 7 and 8 go in as decimal text with "0" for the battery
                    // argument; ParseAVBaseData fills the three AV base fields by ref, and
                    // SetAVBaseValues sets the static strings of UtilitySupport that are read
                    // next.
                    UtilitySupport.ParseAVBaseData(Convert.ToString(Convert.ToInt32(objEventCommandContent.bytearr[7])), Convert.ToString(Convert.ToInt32(objEventCommandContent.bytearr[8])), Convert.ToString(0), ref AVBaseCnfg1, ref AVBaseCnfg2, ref AVBaseBatteryVal);

                    UtilitySupport.SetAVBaseValues(AVBaseCnfg1, AVBaseCnfg2, AVBaseBatteryVal);

                    // The seven AV config fields are read back from those static strings, so this
                    // must follow the two calls above.
                    strFieldName = "AV Config Version";
                    strFieldValue = UtilitySupport.strAVBaseVersion;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config AudibleType";
                    strFieldValue = UtilitySupport.strAVBaseAudibleType;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config Modulation";
                    strFieldValue = UtilitySupport.strAVBaseModulation;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config Volume";
                    strFieldValue = UtilitySupport.strAVBaseVolume;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config WireType";
                    strFieldValue = UtilitySupport.strAVBaseWireType;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config Mounting";
                    strFieldValue = UtilitySupport.strAVBaseMounting;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);
                    strFieldName = "AV Config Candela";
                    strFieldValue = UtilitySupport.strAVBaseCandela;
                    objEventEntitiesResult.AddField(strFieldName, strFieldValue);

                }
            }

        }

        /// <summary>
        /// Dispatches a group by its statement kind. Direct and range kinds use only the first line
        /// of the group; a multi-line group that is not a well-formed loop is typed NONE and throws
        /// EVENTS_DATA_ERROR.
        /// </summary>
        private void ParseCurrentStatements(List<string> strarrStatements,
                                            int nByteArrStartIndex,
                                            ref int nNumberOfBytesConsumed)
        {
            switch (GetStatementType(strarrStatements))
            {
                case XMLStatementType.DIRECT_WITHOUT_VAR_DEFN:
                case XMLStatementType.DIRECT_WITH_VAR_DEFN:
                    ParseDirect(strarrStatements[0],
                                nByteArrStartIndex,
                                ref nNumberOfBytesConsumed);
                    break;
                case XMLStatementType.RANGE_WITH_VAR_DEFN_WITH_ENUMS_DEFINED:
                case XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITH_ENUMS_DEFINED:
                case XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITHOUT_ENUMS_DEFINED:
                    ParseRange(strarrStatements[0],
                                nByteArrStartIndex,
                                ref nNumberOfBytesConsumed);
                    break;
                case XMLStatementType.LOOP:
                    ParseLoop(strarrStatements,
                                nByteArrStartIndex,
                                ref nNumberOfBytesConsumed);
                    break;
                case XMLStatementType.NONE:
                    throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                default:
                    break;
            }
        }

        /// <summary>
        /// Classifies a group. More than one line is a loop only with at least three lines whose
        /// first contains START and last contains END; otherwise it is NONE. A single line with ':'
        /// is a range kind, and one without ':' is a direct kind, with or without a variable
        /// definition.
        /// </summary>
        private XMLStatementType GetStatementType(List<string> strStatements)
        {
            if (strStatements != null)
            {

                if (strStatements.Count > 1)
                {
                    if (strStatements.Count > 2 &&
                        strStatements[0].Contains(START)
                        && strStatements[strStatements.Count - 1].Contains(END))
                    {
                        return XMLStatementType.LOOP;
                    }
                    return XMLStatementType.NONE;
                }
                else if (strStatements[0].Contains(":"))
                {
                    // A range line with #Define is classed without checking its tokens; ParseRange
                    // does not store a variable for it.
                    if (strStatements[0].Contains(DEFINE))
                    {
                        return XMLStatementType.RANGE_WITH_VAR_DEFN_WITH_ENUMS_DEFINED;
                    }
                    else
                    {
                        // Looks for a ';' token longer than two characters that starts with '{',
                        // ends with '}' and holds ':'. Example: in "A;1;x:y;1;{0:OFF}" the token
                        // {0:OFF} marks enums as defined. Both range kinds go to ParseRange, so
                        // this choice does not change how the line is decoded.
                        string[] strTokens = strStatements[0].Split(new char[] { ';' });
                        if (strTokens.Length != 0)
                        {
                            for (int i = 0; i < strTokens.Length; i++)
				            {
                                if(strTokens[i].Length>2)
                                {
                                    if(strTokens[i][0].ToString().Equals("{")) // those switch cases that have some mapped values
                                    {
                                        if(strTokens[i][strTokens[i].Length-1].Equals('}') && strTokens[i].Contains(":"))
                                        {
                                            return XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITH_ENUMS_DEFINED;
                                        }
                                    }
                                }
				            }

                            return XMLStatementType.RANGE_WITHOUT_VAR_DEFN_WITHOUT_ENUMS_DEFINED;
                        }
                    }
                }
                else
                {
                    // With no ':' the line is a plain field; #Define only decides whether
                    // ParseDirect also stores the value.
                    if (strStatements[0].Contains(DEFINE))
                        return XMLStatementType.DIRECT_WITH_VAR_DEFN;
                    else
                        return XMLStatementType.DIRECT_WITHOUT_VAR_DEFN;
                }
            }
            return XMLStatementType.NONE;
        }

        /// <summary>
        /// Runs the lines between the START and END lines once per pass. The header after
        /// "#Start:$LoopCounter=" is split on ','; the second part, with '%' trimmed, names a
        /// variable that an earlier #Define must have stored, and its value is the pass count.
        /// Example: "#Start:$LoopCounter=1,%Count%" with Count = 3 runs three passes.
        /// </summary>
        private void ParseLoop(List<string> strStatements, int nByteArrStartIndex, ref int nNumberOfBytesConsumed)
        {
            if (strStatements != null && strStatements.Count > 2 && strStatements[0].Contains(START)
                && strStatements[strStatements.Count - 1].Contains(END))
            {
                string[] strLoop = strStatements[0].Replace("#Start:$LoopCounter=", string.Empty).Split(new char[] { ',' });
                int nBeginFrom = Convert.ToInt32(strLoop[0]);
                // A missing variable throws KeyNotFoundException and a non-numeric value makes
                // Convert.ToInt32 throw; neither is caught here.
                int nTotal = Convert.ToInt32(dctUserDefVariables[strLoop[1].Trim(new char[] { '%' })]);

                // Pass values end at 50: the loop counter takes count values ending there, so
                // field names get 50 and the numbers just below it. A count of 0 or less runs no
                // passes.
                int lowerBound = 50 - nTotal;
                int upperBound = 50;

                // For event IDs "19" and "13" passes run downward from 50. Example: a count of 3
                // gives 50, 49, 48.
                if (m_EventId == "19" || m_EventId == "13")
                {
                    for (int loopIndex = upperBound; loopIndex > lowerBound; loopIndex--)
                    {
                        UpdateLoopCounter(loopIndex.ToString());
                        for (int itrStatements = 1; itrStatements < strStatements.Count - 1; itrStatements++)
                        {
                            int inConsumedInThisOne = 0;
                            // On the first pass the first body line has "Device" replaced by
                            // "Gateway", and on later passes it is replaced back, so only the
                            // first entry is labelled as a gateway. The edit is made in the group
                            // list itself, which GetFieldsGroups rebuilds on each GetEventEntity
                            // call.
                            if (itrStatements == 1 && loopIndex == upperBound)
                            {
                                strStatements[itrStatements] = strStatements[itrStatements].Replace("Device", "Gateway");
                            }
                            else
                                if (itrStatements == 1)
                                {
                                    strStatements[itrStatements] = strStatements[itrStatements].Replace("Gateway", "Device");
                                }
                            ParseCurrentStatement(strStatements[itrStatements],
                                                nByteArrStartIndex,
                                                ref inConsumedInThisOne);
                            // Every body line must consume at least one byte, or EVENTS_DATA_ERROR
                            // is thrown, so a zero-length line cannot stall the loop. Bytes
                            // consumed by each line move the start index for the next one and add
                            // to the loop's total.
                            if (inConsumedInThisOne > 0)
                            {
                                nByteArrStartIndex += inConsumedInThisOne;
                                nNumberOfBytesConsumed += inConsumedInThisOne;
                            }
                            else
                            {
                                throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                            }
                        }
                    }
                }
                else
                {
                    // This loop runs from lowerBound + 1 to upperBound inclusive, which is count
                    // passes. For example, a count of 3 gives passes 48 to 50.
                    for (int loopIndex = lowerBound + 1; loopIndex <= upperBound; loopIndex++)
                    {
                        UpdateLoopCounter(loopIndex.ToString());
                        for (int itrStatements = 1; itrStatements < strStatements.Count - 1; itrStatements++)
                        {
                            int inConsumedInThisOne = 0;
                            ParseCurrentStatement(strStatements[itrStatements],
                                                nByteArrStartIndex,
                                                ref inConsumedInThisOne);
                            if (inConsumedInThisOne > 0)
                            {
                                nByteArrStartIndex += inConsumedInThisOne;
                                nNumberOfBytesConsumed += inConsumedInThisOne;
                            }
                            else
                            {
                                throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                            }
                        }
                    }
                }
              
            }
            else
            {
                throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
            }
        }

        private int GetNumberFromExpression(string strExp)
        {
            string[] strCalc = strExp.Split(new char[] { '+', '-', '*', '/' });
            if (strCalc.Length == 2)
            {
                switch (strExp.Substring(strCalc[0].Length, 1))//to get the operator
                {
                    case "+":
                        return int.Parse(strCalc[0]) + int.Parse(strCalc[1]);
                    case "-":
                        return int.Parse(strCalc[0]) - int.Parse(strCalc[1]);
                    case "*":
                        return int.Parse(strCalc[0]) * int.Parse(strCalc[1]);
                    case "/":
                        return int.Parse(strCalc[0]) / int.Parse(strCalc[1]);
                    default:
                        break;
                }
            }
            throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
        }

        /// <summary>
        /// Stores the current pass value under the loop counter key, adding the entry on first use;
        /// the Get…BasicStatementInfo methods read it back to fill field names.
        /// </summary>
        private void UpdateLoopCounter(string strValue)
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

        private string ReplaceUserDefinedVariablesWithValues(string str)
        {
            while (str.Contains("%"))
            {
                int nStartOffSet = str.IndexOf("%");
                int nEndOffSet = -1;
                for (int iIndex = nStartOffSet + 1; iIndex < str.Length; iIndex++)
                {
                    if (!((char.IsLetter(str[iIndex])) || (char.IsNumber(str[iIndex]))))
                    {
                        nEndOffSet = iIndex - 1;
                        break;
                    }
                }
                if (nEndOffSet != -1 && nEndOffSet <= nStartOffSet + 1)
                {
                    string strUserDefinedToReplace = str.Substring(nStartOffSet, nEndOffSet - nStartOffSet + 1);
                    if (dctUserDefVariables.ContainsKey(strUserDefinedToReplace))
                    {
                        str = str.Replace(strUserDefinedToReplace, dctUserDefVariables[strUserDefinedToReplace]);
                    }
                    else
                    {
                        throw new Exception(PopupMessages____MOVED.EVENTS_DATA_ERROR);
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Decodes nBytesLength bytes starting one after the group start into a number, formatted
        /// as a serial when the field name contains "Serial". Most names store that text as it is;
        /// the names tested below get decoded text instead. The byte count is added to the ref
        /// value, not written over it.
        /// </summary>
        private void ParseDirect(string strStatement,
                                int nByteArrStartIndex,
                                ref int nNumberOfBytesConsumed)
        {
            string strFieldName;
            int nBytesLength;
            GetDirectBasicStatementInfo(strStatement,
                                        out strFieldName,
                                        out nBytesLength);

            // The +1 skips the event ID byte at index 0; nEndIndex is one past the last byte, so
            // nEndIndex - 1 is the last index passed. Example: start 4 and length 2 read bytes 5
            // and 6.
            int nStartIndex = nByteArrStartIndex + 1;
            int nEndIndex = (nByteArrStartIndex + 1) + (nBytesLength);
            string strFieldValue = string.Empty;
            string strTemp = string.Empty;
            string strSerialNumber = string.Empty;

            // Despite its name, strSerialNumber holds the decoded text for every field.
            if (strFieldName.Contains("Serial"))
            {
                strSerialNumber = DiagnosticPlugin.FormatSerialNumber(
                    CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr, nStartIndex, nEndIndex - 1).ToString());
            }
            else
            {
                strSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr, nStartIndex, nEndIndex - 1).ToString();        
            }


            // Radio battery: the value is written in binary, left-padded to eight digits, and the
            // last four digits (the low nibble) choose a BatteryStatus description. Example: 53 is
            // "00110101", whose low nibble 0101 = 5 selects the description for 5.
            if (string.Equals(strFieldName, "Radio Battery Status",StringComparison.OrdinalIgnoreCase))
            {
                strFieldValue=string.Empty;
                strTemp = string.Empty;
                strTemp = UtilitySupport.DecimalToBase(Convert.ToInt32(strSerialNumber), 2);
                if (strTemp.Length < 8)
                {
                    strFieldValue = string.Empty;
                    int i = 8 - strTemp.Length;
                    for (int j = 0; j < i; j++)
                    {
                        strFieldValue += "0";
                    }
                    strTemp = strFieldValue + strTemp;
                }

                strFieldValue = strTemp.Substring(4);

                strSerialNumber = ToolGlobals.GetEnumDescription(
                    (BatteryStatus)UtilitySupport.BaseToDecimal(strFieldValue, 2));
                 
                
                objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
            }
            else if (string.Equals(strFieldName, "AV Battery/Alarm Status", StringComparison.OrdinalIgnoreCase))
            {
                // A raw value of 255 adds no fields for this name and the two config names below,
                // though the bytes are still counted at the end.
                if (strSerialNumber != "255")
                {
                    // The battery value goes in the third argument with zeros for the two config
                    // bytes; the raw value is added first, then the alarm and battery texts that
                    // SetAVBaseValues leaves in UtilitySupport.
                    UtilitySupport.ParseAVBaseData(Convert.ToString(0),
                                                    Convert.ToString(0),
                                                    Convert.ToString(strSerialNumber),
                                                    ref AVBaseCnfg1, ref AVBaseCnfg2, ref AVBaseBatteryVal);
                    UtilitySupport.SetAVBaseValues(AVBaseCnfg1, AVBaseCnfg2, AVBaseBatteryVal);
                
                    strFieldName = "AV Battery/Alarm Status";
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);

                    strFieldName = "AV Alarm Status";
                    strSerialNumber = UtilitySupport.strAVBaseBatteryAlarmStatus;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);

                    strFieldName = "AV Battery Status";
                    strSerialNumber = UtilitySupport.strAVBaseBatteryStatus;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                }
            }
            else if (string.Equals(strFieldName, "AVConfig1", StringComparison.OrdinalIgnoreCase))
            {
                if (strSerialNumber != "255")
                {
                    // Config byte 1 fills version, audible type, modulation and volume; the raw
                    // value is stored under AVBaseConfig1.
                    UtilitySupport.ParseAVBaseData(Convert.ToString(strSerialNumber),
                                                    Convert.ToString(0),
                                                    Convert.ToString(0),
                                                    ref AVBaseCnfg1, ref AVBaseCnfg2, ref AVBaseBatteryVal);
                    UtilitySupport.SetAVBaseValues(AVBaseCnfg1, AVBaseCnfg2, AVBaseBatteryVal);
                
                    strFieldName = "AVBaseConfig1";
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);

                    strFieldName = "AV Config Version";
                    strSerialNumber = UtilitySupport.strAVBaseVersion;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                    strFieldName = "AV Config AudibleType";
                    strSerialNumber = UtilitySupport.strAVBaseAudibleType;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                    strFieldName = "AV Config Modulation";
                    strSerialNumber = UtilitySupport.strAVBaseModulation;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                    strFieldName = "AV Config Volume";
                    strSerialNumber = UtilitySupport.strAVBaseVolume;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                }
            }
            else if (string.Equals(strFieldName, "AVConfig2", StringComparison.OrdinalIgnoreCase))
            {
                if (strSerialNumber != "255")
                {
                    // Config byte 2 fills wire type, mounting and candela; the raw value is stored
                    // under AVBaseConfig2.
                    UtilitySupport.ParseAVBaseData(Convert.ToString(0),
                                                    Convert.ToString(strSerialNumber),
                                                    Convert.ToString(0),
                                                    ref AVBaseCnfg1, ref AVBaseCnfg2, ref AVBaseBatteryVal);
                    UtilitySupport.SetAVBaseValues(AVBaseCnfg1, AVBaseCnfg2, AVBaseBatteryVal);

                    strFieldName = "AVBaseConfig2";
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);

                    strFieldName = "AV Config WireType";
                    strSerialNumber = UtilitySupport.strAVBaseWireType;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                    strFieldName = "AV Config Mounting";
                    strSerialNumber = UtilitySupport.strAVBaseMounting;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                    strFieldName = "AV Config Candela";
                    strSerialNumber = UtilitySupport.strAVBaseCandela;
                    objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
                }
            }
            else if (string.Equals(strFieldName, "Hardware Version", StringComparison.OrdinalIgnoreCase))
            {
                //HardwareVersion
                string strVersionBuilder = UtilitySupport.getVersionInString(int.Parse(strSerialNumber), false);
                // The version text is built by getVersionInString from the decoded integer; a
                // non-integer value makes int.Parse throw.
                objEventEntitiesResult.AddField(strFieldName, strVersionBuilder);
            }
            else
            {
                // Any other name stores the decoded number text unchanged.
                objEventEntitiesResult.AddField(strFieldName, strSerialNumber);
            }

            // For a #Define line the third ';' token names the variable: "#Define", braces and '@'
            // are removed, and a name starting with '%' is stored without it, keyed to
            // strSerialNumber as it stands at this point. Example: token "#Define{@%Count}" with
            // value "3" stores Count = "3". A name already stored is left unchanged.
            if (strStatement.Contains(DEFINE))
            {
                string strLookAhead = strStatement.Split(new char[] { ';' })[2].Replace(DEFINE, "").Trim(new char[] { '{', '}', '@' });

                if (strLookAhead.StartsWith("%") && !dctUserDefVariables.ContainsKey(strLookAhead.Trim(new char[] { '%' })))
                {
                    dctUserDefVariables.Add(strLookAhead.Trim(new char[] { '%' }), strSerialNumber);
                }
            }
            // Adds exactly nBytesLength, whatever field name matched.
            nNumberOfBytesConsumed += (nEndIndex - nStartIndex); //Plus one shifted to parent method
        }

        /// <summary>
        /// Decodes the value like ParseDirect, then looks up its decimal text in the line's value
        /// map and adds the mapped label as the field; a value not in the map adds no field. A
        /// header map, when present, renames the event instead.
        /// </summary>
        private void ParseRange(string strStatement,
                                int nByteArrStartIndex,
                                ref int nNumberOfBytesConsumed)
        {
            string strFieldName;
            int nBytesLength;
            Dictionary<string, string> dctVarStructure;
            Dictionary<string, string> dctVarHeaderStructure;
            GetRangeBasicStatementInfo(strStatement,
                                        out strFieldName,
                                        out nBytesLength,
                                        out dctVarStructure,
                                        out dctVarHeaderStructure);

            int nStartIndex = nByteArrStartIndex + 1;
            int nEndIndex = (nByteArrStartIndex + 1) + (nBytesLength);
            string strFieldValue = string.Empty;

            if (strFieldName.Contains("Serial"))
            {
                // The last index passed is start plus length minus one, the same range ParseDirect
                // uses.
                uint tmpSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr,
                                                                            nStartIndex,
                                                                            (nStartIndex + (nBytesLength - 1)));
                strFieldValue = DiagnosticPlugin.FormatSerialNumber(tmpSerialNumber.ToString());
            }
            else
            {
                uint tmpSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(objEventCommandContent.bytearr,
                                                                            nStartIndex,
                                                                            (nStartIndex + (nBytesLength - 1)));
                strFieldValue = tmpSerialNumber.ToString();            
            }
            if (dctVarStructure != null)
            {
                // Convert.ToInt32 normalises the text before the lookup, so the map key "5"
                // matches a decoded value 5.
                if (dctVarStructure.ContainsKey(Convert.ToInt32(strFieldValue).ToString()))
                {
                    string strValue = dctVarStructure[Convert.ToInt32(strFieldValue).ToString()];

                    try
                    {

                        string strValue_TRM = strValue;

                        // For Modechange events the stored label is replaced by its display
                        // string, and labels without a case stay as they are. For
                        // SlotReallocationStatus the event is renamed instead. If the event ID
                        // cannot be parsed, the catch keeps the untranslated label.
                        if ((LiveEventsManager.LiveEvents)
                    System.Enum.Parse(typeof(LiveEventsManager.LiveEvents), objEventEntitiesResult.EventId.ToString())
                    == LiveEventsManager.LiveEvents.Modechange)
                        {
                            switch (strValue_TRM)
                            {
                                case "FACTORY_FRESH":
                                    strValue_TRM = ControlStrings.FACTORY_FRESH;
                                    break;

                                case "PRECOMMISSIONED":
                                    strValue_TRM = ControlStrings.PRECOMMISSIONED;
                                    break;

                                case "COMMISSIONING":
                                    strValue_TRM = ControlStrings.COMMISSIONING;
                                    break;

                                case "MESH_OPTIMIZATION":
                                    strValue_TRM = ControlStrings.MESH_RESTRUCTURING;
                                    break;


                                case "NORMAL":
                                    strValue_TRM = ControlStrings.NORMAL;
                                    break;

                                case "RESCUE":
                                    strValue_TRM = ControlStrings.RESCUE;
                                    break;


                                case "INVALID":
                                    strValue_TRM = ControlStrings.INVALID;
                                    break;

                                case "SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED":
                                    strValue_TRM = ControlStrings.SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED;
                                    break;

                                case "MODE_CHANGE_NOT_PERMITTED":
                                    strValue_TRM = ControlStrings.MODE_CHANGE_NOT_PERMITTED;
                                    break;

                                case "SILENCE":
                                    strValue_TRM = "Silence";
                                    break;

                                case "COLLAPSE":
                                    strValue_TRM = "Collapse";
                                    break;


                                default:
                                    break;
                            }

                        }
                        else
                        if ((LiveEventsManager.LiveEvents)
                 System.Enum.Parse(typeof(LiveEventsManager.LiveEvents), objEventEntitiesResult.EventId.ToString())
                        == LiveEventsManager.LiveEvents.SlotReallocationStatus)
                        {
                            objEventEntitiesResult.EventName = "Mesh Restructuring Status";
                        }
                        strValue = strValue_TRM;
                    }
                    catch
                    {
 
                    }
                    
                    objEventEntitiesResult.AddField(strFieldName, strValue);
                }
            }
            // A header map keyed by the same value sets EventName; it runs after the rename above,
            // so it takes precedence.
            if (dctVarHeaderStructure != null)
            {
                if (dctVarHeaderStructure.ContainsKey(Convert.ToInt32(strFieldValue).ToString()))
                {
                    objEventEntitiesResult.EventName = dctVarHeaderStructure[Convert.ToInt32(strFieldValue).ToString()];
                }
            }
            nNumberOfBytesConsumed += (nEndIndex - nStartIndex); //Plus one shifted to parent method
        }

        /// <summary>
        /// Reads the field name from token 0 and the byte count from token 1 of a ';' list. A name
        /// containing '$' has $LoopCounter replaced by the current pass value, so such names need a
        /// loop pass to have set the counter first, or the lookup throws. With fewer than two
        /// tokens the name stays empty and the length 0.
        /// </summary>
        private void GetDirectBasicStatementInfo(string strStatement,
                                                out string strFieldName,
                                                out int nBytesLength)
        {
            strFieldName = string.Empty;
            nBytesLength = 0;
            string[] strTokens = strStatement.Split(new char[] { ';' });
            if (strTokens != null && strTokens.Length >= 2)
            {
                if (strTokens[0].Contains("$"))
                {
                    strFieldName = strTokens[0].Replace(LOOPCOUNTER, dctUserDefVariables[strLoopCounterVariable]);
                }
                else
                {
                    strFieldName = strTokens[0];
                }
                nBytesLength = Convert.ToInt32(strTokens[1]);
            }
        }

        /// <summary>
        /// Same name and length as the direct form, then optional maps. When token 2 holds ':',
        /// token 3 is the pair count n and tokens 4 to 3 + n are "{key:label}" pairs. Example:
        /// "A;1;x:y;2;{0:OFF};{1:ON}" gives length 1 and the map 0→OFF, 1→ON. Both maps start
        /// empty, never null.
        /// </summary>
        private void GetRangeBasicStatementInfo(string strStatement,
                                                out string strFieldName,
                                                out int nBytesLength,
                                                out Dictionary<string, string> dctVarStructure,
                                                out Dictionary<string, string> dctVarHeaderStructure)
        {
            strFieldName = string.Empty;
            nBytesLength = 0;
            dctVarStructure = new Dictionary<string, string>();
            dctVarHeaderStructure = new Dictionary<string, string>();

            string[] strTokens = strStatement.Split(new char[] { ';' });
            if (strTokens != null && strTokens.Length >= 2)
            {
                if (strTokens[0].Contains("$"))
                {
                    strFieldName = strTokens[0].Replace(LOOPCOUNTER, dctUserDefVariables[strLoopCounterVariable]);
                }
                else
                {
                    strFieldName = strTokens[0];
                }
                nBytesLength = Convert.ToInt32(strTokens[1]);

                int viLastTokenCheckedByVMakroPointer = 0;

                if (strTokens[2].Contains(":"))
                {
                    int n = Convert.ToInt32(strTokens[3]);
                    dctVarStructure = new Dictionary<string, string>();
                    {
                        string[] strVarStructure = null;
                        for (int i = 4; i < 4 + n; i++)
                        {
                            strVarStructure = strTokens[i].Trim(new char[] { '{', '}' }).Split(new char[] { ':' });
                            // A repeated key makes Add throw, and a pair without ':' fails on
                            // index 1.
                            dctVarStructure.Add(strVarStructure[0], strVarStructure[1]);

                            viLastTokenCheckedByVMakroPointer = i;
                        }
                     }
                }


                // Moves to the token after the last pair, or to token 1 when token 2 has no ':' or
                // n is 0; that token is read as the header map only if it starts with '%'.
                viLastTokenCheckedByVMakroPointer++;

                
                if (viLastTokenCheckedByVMakroPointer<strTokens.Length && strTokens[viLastTokenCheckedByVMakroPointer] != null)
                {
                    if (strTokens[viLastTokenCheckedByVMakroPointer].StartsWith("%"))
                    {
                        #region handle dctVarHeaderStructure
                        // The header token is read from its first '{', stripped of braces and
                        // split on ','; each part holding ':' adds a value→event name entry.
                        // Example: "%H{0:First,1:Second}" maps 0 to First and 1 to Second. A '%'
                        // token without '{' makes IndexOf return -1 and Substring throw.
                        dctVarHeaderStructure = new Dictionary<string, string>();
                        string strStructure = strTokens[viLastTokenCheckedByVMakroPointer];
                        int i = strStructure.IndexOf('{');
                        string[] strSubParts = strStructure.Substring(i, strStructure.Length - i).Trim(new char[] { '{', '}' }).Split(new char[] { ',' });
                        foreach (string item in strSubParts)
                        {
                            if (item.Contains(":"))
                                dctVarHeaderStructure.Add(item.Trim(new char[] { '{', '}' }).Split(new char[] { ':' })[0], 
                                                            item.Trim(new char[] { '{', '}' }).Split(new char[] { ':' })[1]);
                        }
                        #endregion handle dctVarHeaderStructure  
                    }
                }
            }
        }

        #endregion
    }
}
