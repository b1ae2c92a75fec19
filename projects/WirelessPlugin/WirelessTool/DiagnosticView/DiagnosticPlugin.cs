/*
 * Fills rows of the shared dtNetworkTopology table from device entities and provides the string
 * helpers those rows and related views depend on. CreateDeviceNetworkTopologyRow copies an
 * entity's slot, address, build, child and parent link values into fixed column indexes, and
 * GetChildRSSIBasedOnParent later searches those same columns, so it only finds rows already
 * added. Several properties travel packed into the entity's NetworkID value, joined by
 * chPropertiesMergingDelimiter: MergeProperties builds that string, GetAMergedProperty reads a
 * field back by position, and MergeBatteryProperty rewrites the battery field. Other helpers
 * format frequency channel lists and connection line style strings, and several swallow exceptions
 * and return an empty string, "-" or "Unknown".
 */
using System;
using System.Linq;
using System.Windows.Threading;
//using CornerstoneToolFramework;
using ToolFramework;
//using WirelessInterfaces;
//using ALTASLib;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Common;
//using Honeywell.WirelessTool.ALMS.IntegrationTool;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;
//using Honeywell.WirelessTool.WirelessInterfaces.ChangeLogAttributes;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Acts only on entities whose type code is the device type code. Every write targets the
        /// last row (Rows.Count - 1), so no other row may be added to the table while this runs.
        /// Any exception in the try, such as int.Parse meeting a non-numeric slot or RSSI value,
        /// removes the row again, so a device with malformed data does not appear at all.
        /// </summary>
        public void CreateDeviceNetworkTopologyRow(Entity objEntity)
        {
            if (objEntity.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode)
            {
                // The row is added before the try so that the catch can remove it. If SlotNumber
                // is null or empty, nothing is written and the row stays in the table with every
                // column unset.
                dtNetworkTopology.Rows.Add();
                try
                {
                    if ((objEntity.GetPropertyValue("SlotNumber") != null) && !(objEntity.GetPropertyValue("SlotNumber").Equals(string.Empty)))
                    {
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][0] = objEntity.GetPropertyValue("SlotNumber");
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][2] = objEntity.GetPropertyValue("SLCAddress");
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][29] = objEntity.GetPropertyValue("NumberOfNotJoinedDevices");
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][30] = objEntity.GetPropertyValue("NotJoinedDevicesCommaSeparatedInfo");
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][31] = objEntity.GetPropertyValue("DeviceCount");
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][32] = objEntity.GetPropertyValue("MeshNetworkType");

                        // BuildNumber is a comma-separated list. With exactly two fields, field 0
                        // goes to column 36 and field 1 to column 35, each only when it parses as
                        // a byte (0 to 255). For example "3,17" gives 36 = 3 and 35 = 17, while
                        // "300,17" leaves 36 unset and gives 35 = 17.
                        string strBuildNumber = objEntity.GetPropertyValue("BuildNumber");
                        if (strBuildNumber != null && !strBuildNumber.Equals(string.Empty))
                        {
                            string[] arrSplitResult = strBuildNumber.Split(new char[] { ',' });
                            if (arrSplitResult == null || arrSplitResult.Length == 0)
                            {
                                return;
                            }
                            if (arrSplitResult.Length == 2)
                            {
                                byte byteResult = 0;
                                if (byte.TryParse(arrSplitResult[0], out byteResult))
                                {
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][36] = byte.Parse(arrSplitResult[0]);
                                }
                                if (byte.TryParse(arrSplitResult[1], out byteResult))
                                {
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][35] = byte.Parse(arrSplitResult[1]);
                                }
                            }
                            // Only field 0 is parsed as a byte here; the later fields are stored
                            // as the raw strings.
                            if (arrSplitResult.Length > 2)
                            {
                                byte byteResult = 0;
                                if (byte.TryParse(arrSplitResult[0], out byteResult))
                                {
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][36] = byte.Parse(arrSplitResult[0]);
                                }
                                // A BuildNumber with more than two comma-separated fields is laid
                                // out differently: field 0 still goes to column 36, and fields 4,
                                // 5 and 6 fill columns 44, 45 and 43 in that order. A field that
                                // is not present leaves its column unset.
                                if (arrSplitResult.Length > 4)
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][44] = arrSplitResult[4];
                                if (arrSplitResult.Length > 5)
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][45] = arrSplitResult[5];
                                if (arrSplitResult.Length > 6)
                                    dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][43] = arrSplitResult[6];
                            }
                        }
                        // Column 28 takes field 1 of the merged NetworkID value. It is an empty
                        // string when that value is null, empty or has fewer than three fields.
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][28] = GetAMergedProperty(objEntity.GetPropertyValue("NetworkID"), MergedProperties.BATTERY_LIFE);
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][1] = objEntity.GetPropertyValue("SerialNumber");
                        // Column 3 holds the node type. The check below reads it back with
                        // ToString and int.Parse, so a value that is not an integer throws and the
                        // catch drops the row.
                        dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][3] = GetNodeTypeValueFromString(objEntity.GetPropertyValue("DeviceType"));
                        // Each of the four child slots fills a slot column (19 to 22), an RSSI
                        // column (23 to 26) and an address column (15 to 18). This happens only
                        // when that slot is non-empty, and the matching ChildRSSI must then also
                        // parse as an int.
                        if (objEntity.GetPropertyValue("ChildSlot1") != null
                            && !objEntity.GetPropertyValue("ChildSlot1").Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][19] = int.Parse(objEntity.GetPropertyValue("ChildSlot1"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][23] = int.Parse(objEntity.GetPropertyValue("ChildRSSI1"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][15] = objEntity.GetPropertyValue("ChildAddress1");
                        }
                        if (objEntity.GetPropertyValue("ChildSlot2") != null
                            && !objEntity.GetPropertyValue("ChildSlot2").Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][20] = int.Parse(objEntity.GetPropertyValue("ChildSlot2"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][24] = int.Parse(objEntity.GetPropertyValue("ChildRSSI2"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][16] = objEntity.GetPropertyValue("ChildAddress2");
                        }
                        if (objEntity.GetPropertyValue("ChildSlot3") != null
                            && !objEntity.GetPropertyValue("ChildSlot3").Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][21] = int.Parse(objEntity.GetPropertyValue("ChildSlot3"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][25] = int.Parse(objEntity.GetPropertyValue("ChildRSSI3"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][17] = objEntity.GetPropertyValue("ChildAddress3");
                        }
                        if (objEntity.GetPropertyValue("ChildSlot4") != null
                            && !objEntity.GetPropertyValue("ChildSlot4").Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][22] = int.Parse(objEntity.GetPropertyValue("ChildSlot4"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][26] = int.Parse(objEntity.GetPropertyValue("ChildRSSI4"));
                            dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][18] = objEntity.GetPropertyValue("ChildAddress4");
                        }
                        // Parent links are recorded only when the node type is not 1. Parent 1
                        // fills columns 5, 6 and 4, and parent 2 fills columns 9, 10 and 8, each
                        // as slot, RSSI and address.
                        if (int.Parse(dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][3].ToString()) != 1)
                        {
                            if (objEntity.GetPropertyValue("ParentSlot1") != null
                                && !objEntity.GetPropertyValue("ParentSlot1").Equals(string.Empty))
                            {
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][5] = int.Parse(objEntity.GetPropertyValue("ParentSlot1"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][6] = int.Parse(objEntity.GetPropertyValue("ParentRSSI1"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][4] = objEntity.GetPropertyValue("ParentAddress1");
                            }
                            if (objEntity.GetPropertyValue("ParentSlot2") != null
                                && !objEntity.GetPropertyValue("ParentSlot2").Equals(string.Empty))
                            {
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][9] = int.Parse(objEntity.GetPropertyValue("ParentSlot2"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][10] = int.Parse(objEntity.GetPropertyValue("ParentRSSI2"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][8] = objEntity.GetPropertyValue("ParentAddress2");
                            }
                            // The third parent is recorded only when the global DiagnosticsGlobal
                            // mesh type is FibreOptic, not the entity's own MeshNetworkType stored
                            // in column 32. It fills columns 13, 14 and 12.
                            if ((DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.FibreOptic) && (objEntity.GetPropertyValue("ParentSlot3") != null
                                && !objEntity.GetPropertyValue("ParentSlot3").Equals(string.Empty)))
                            {
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][13] = int.Parse(objEntity.GetPropertyValue("ParentSlot3"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][14] = int.Parse(objEntity.GetPropertyValue("ParentRSSI3"));
                                dtNetworkTopology.Rows[(dtNetworkTopology.Rows.Count) - 1][12] = objEntity.GetPropertyValue("ParentAddress3");
                            }
                        }
                    }
                }
                catch
                {
                    // Remove the blank row buffer added in the above statements
                    dtNetworkTopology.Rows.RemoveAt(((dtNetworkTopology.Rows.Count) - 1));
                }
            }
        }

        /// <summary>
        /// Trims the unwanted characters from the merged frequency channels string
        /// </summary> 
        /// <returns>Trimmed version of the frequency string</returns>
        private string GetFrequencyChannelsTrimmedString(string strFrequencyChannels)
        {
            // Null is passed through as null. Spaces are removed everywhere in the string, and
            // each case-sensitive "MHz" is removed, so " 235 MHz, 240MHz" becomes "235,240".
            if (strFrequencyChannels == null)
                return null;
            strFrequencyChannels = strFrequencyChannels.Trim();
            strFrequencyChannels = strFrequencyChannels.Replace(" ", string.Empty);
            strFrequencyChannels = strFrequencyChannels.Replace("MHz", string.Empty);
            return strFrequencyChannels;
        }

        /// <summary>
        /// Expands the trimmed frequency channels string
        /// </summary>
        /// <returns>Readable version of the frequency channels string. Example: Trimmed version - 235,240,245,250 > Expanded Version - 235MHz, 240MHz, 245MHz, 250MHz</returns>
        private string ExpandFrequencyChannelsMergedString(string strTrimmed)
        {
            try
            {
                // Null or empty input falls through to the final return of string.Empty.
                if ((strTrimmed != null) && !(strTrimmed.Equals(string.Empty)) && (strTrimmed.Length > 0))
                {
                    string strExpanded = string.Empty;
                    // Every comma-separated field gets "MHz, " appended, and the trailing ", " is
                    // then cut off. For example "235,240" becomes "235MHz, 240MHz", while an empty
                    // field such as the middle of "235,,240" yields a bare "MHz".
                    string[] arrChannelString = strTrimmed.Split(new char[] { ',' });
                    for (int intCnt = 0; intCnt < arrChannelString.Length; intCnt++)
                    {
                        strExpanded = strExpanded + (arrChannelString[intCnt]) + "MHz, ";
                    }
                    if (strExpanded.Length > 2)
                        strExpanded = strExpanded.Substring(0, strExpanded.Length - 2);

                    return strExpanded;
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Split a merged (battery, maxhopcount or networkID)
        /// property from the NetworkID property
        /// </summary>
        /// <returns>EitherBatteryPercentage | Max HopCount | Network ID</returns>
        public string GetAMergedProperty(string strMergedString, MergedProperties enumMergedProperties)
        {
            try
            {
                // Fields are taken by position after splitting on chPropertiesMergingDelimiter.
                // Null, empty input, an unhandled property or a missing index all end in the catch
                // or the fall-through and return string.Empty.
                char[] chrDelimSplitter = new char[] { chPropertiesMergingDelimiter };

                if (strMergedString != null && !strMergedString.Equals(string.Empty))
                {
                    string[] arrSplitResult = strMergedString.Split(chrDelimSplitter);

                    //Updating Discovery RF Version Parse.
                    if (enumMergedProperties == MergedProperties.UPDATING_RFVersion)
                    {
                        // The RF version request splits on commas instead of the merging delimiter
                        // and returns field 6. An input with fewer than seven fields throws, and
                        // the catch returns string.Empty.
                        arrSplitResult = strMergedString.Split(',');
                        return arrSplitResult[6];
                    }


                    // A three-field value can answer only max hop count, battery and network ID;
                    // any other request falls out of the switch and returns string.Empty.
                    if (arrSplitResult.Length == 3)
                    {
                        switch (enumMergedProperties)
                        {
                            case MergedProperties.MAX_HOP_COUNT: return arrSplitResult[0];
                            case MergedProperties.BATTERY_LIFE: return arrSplitResult[1];
                            case MergedProperties.NETWORK_ID: return arrSplitResult[2];
                        }
                    }
                    // The eight-field layout written by MergeProperties. With four to seven
                    // fields, requesting a position that is not present throws, and the catch
                    // returns string.Empty.
                    if (arrSplitResult.Length > 3)
                    {
                        switch (enumMergedProperties)
                        {
                            case MergedProperties.MAX_HOP_COUNT: return arrSplitResult[0];
                            case MergedProperties.BATTERY_LIFE: return arrSplitResult[1];
                            case MergedProperties.NETWORK_ID: return arrSplitResult[2];
                            case MergedProperties.AVBASE_BATTERY: return arrSplitResult[3];
                            case MergedProperties.AVBASE_CONFIG1: return arrSplitResult[4];
                            case MergedProperties.AVBASE_CONFIG2: return arrSplitResult[5];
                            case MergedProperties.HW_REVISION: return arrSplitResult[6];
                            case MergedProperties.MU_SESSION_ID: return arrSplitResult[7];
                        }
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Merges the values
        /// </summary>
        /// <returns>Merged value = Max Hop Count!Battery life!Network ID!AVBase battery!AVBase config 1!AVBase config 2!HW revision!Session ID</returns>
        private string MergeProperties(string strMaxHopCount, string strBatteryLife, string strNetworkID, string AVBaseBatteryVal = "", string AVBaseConfig1 = "", string AVBaseConfig2 = "", string hwRevision = "", string sessionID = "")
        {
            // Always produces eight fields separated by seven delimiters, even when the optional
            // values are left empty, so positions stay fixed and GetAMergedProperty takes its
            // longer branch. A value that itself contains the delimiter would shift every later
            // field.
            return (strMaxHopCount + (chPropertiesMergingDelimiter).ToString() + strBatteryLife + (chPropertiesMergingDelimiter).ToString() + strNetworkID + (chPropertiesMergingDelimiter).ToString() + AVBaseBatteryVal + (chPropertiesMergingDelimiter).ToString() + AVBaseConfig1 + (chPropertiesMergingDelimiter).ToString() + AVBaseConfig2 + (chPropertiesMergingDelimiter).ToString() + hwRevision + (chPropertiesMergingDelimiter).ToString() + sessionID);
        }

        /// <summary>
        /// Merges the given value to the NetworkID property
        /// </summary>
        public void MergeBatteryProperty(Entity objEntity, string strBatteryValue)
        {
            try
            {
                // Only a value with exactly three fields is rewritten, keeping fields 0 and 2 and
                // replacing field 1 with the new battery value. Null, empty or eight-field values
                // from MergeProperties are left unchanged.
                string strMergedPropertyValue = objEntity.GetPropertyValue("NetworkID");
                if (strMergedPropertyValue != null && !strMergedPropertyValue.Equals(string.Empty))
                {
                    string[] arrSplitResult = strMergedPropertyValue.Split(chPropertiesMergingDelimiter);
                    if (arrSplitResult.Length == 3)
                    {
                        objEntity.SetPropertyValue("NetworkID", arrSplitResult[0] + (chPropertiesMergingDelimiter).ToString() + strBatteryValue + (chPropertiesMergingDelimiter).ToString() + arrSplitResult[2]);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads the configuration
        /// </summary>
        private void ReadConfiguration()
        {
            try
            {
                // Both serial number digit counts come from the same configuration value. If
                // reading it throws, both fields keep their previous values.
                nSerialNumberDisplayDigits = m_objConfigMgr.ConfigurationDetails.iSerialNumberLength;
                nStatSerialNumberDisplayDigits = nSerialNumberDisplayDigits;
            }
            catch { }
        }

        /// <summary>
        /// A bare "x,y" pair of digits gets "|Style!N,N,Solid,1" appended. Otherwise, a string of
        /// at least eight characters ending in "Solid,&lt;digit&gt;" has that digit replaced with
        /// 1, so "10,20|Style!N,N,Solid,2" becomes "...Solid,1". A multi-digit width or a non-Solid
        /// style is returned unchanged.
        /// </summary>
        private string GetThickerConnectionLineProperty(string str)
        {
            if (DoesPropertyContainOnlyTwoPlaneCoordinates(str))
            {
                str = (str + "|Style!N,N," + DiagnosticPlugin.enmConnectionStyle.Solid.ToString() + "," + (1).ToString());
            }
            else if (str!=null && str.Length >= 8)
            {
                if (str[str.Length - 2].Equals(',') && (str[str.Length - 1] >= '0' && str[str.Length - 1] <= '9') && str.Substring((str.Length - 7), 5).Equals("Solid"))
                {
                    str = str.Substring(0, str.Length - 2);
                    str = (str + "," + (1).ToString()); 
                }
            }
            return str;
        }

        /// <summary>
        /// True only for exactly two comma-separated fields that contain nothing but ASCII digits.
        /// An empty field passes the digit loop, so "," and "12," both return true.
        /// </summary>
        private bool DoesPropertyContainOnlyTwoPlaneCoordinates(string str)
        {
            if (str == null)
                return false;
            string[] arrCoordinates = str.Split(new char[] { ',' });
            if (arrCoordinates.Length == 2)
            {
                for (int intCoordinatesCount = 0; intCoordinatesCount < 2; intCoordinatesCount++)
                {
                    for (int intCoordinateLength = 0; intCoordinateLength < arrCoordinates[intCoordinatesCount].Length; intCoordinateLength++)
                    {
                        if (arrCoordinates[intCoordinatesCount][intCoordinateLength] < '0' || arrCoordinates[intCoordinatesCount][intCoordinateLength] > '9')
                        {
                            return false;
                        }
                    }
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Verifies if the connection required to be drawn with dashed lines
        /// </summary> 
        private bool IsDashedLine(string strPropertyCoordinates)
        {
            // A plain substring test for the Dash style name anywhere in the string. A null
            // argument throws, since nothing here catches it.
            if (strPropertyCoordinates.Contains(enmConnectionStyle.Dash.ToString()))
                return true;
            return false;
        }

        /// <summary>
        /// Gets the child rssi value only when a match has been found for parent and child serial number combination
        /// </summary>
        /// <param name="strParentSerial">Parent device serial number</param>
        /// <param name="strChildSerial">Child device serial number</param>
        /// <returns>If the combination is found returns RSSI value, else "-"</returns>
        public string GetChildRSSIBasedOnParent(string strParentSerial, string strChildSerial)
        {
            try
            {
                // Rows are scanned in table order, and the first row whose serial column 1 matches
                // the child wins. The parent is compared against address columns 4 and 8 only, and
                // the matching RSSI from column 6 or 10 is prefixed with "-", so 70 becomes "-70".
                // A row whose access throws is skipped.
                for (int intCount = 0; intCount < dtNetworkTopology.Rows.Count; intCount++)
                {
                    try
                    {
                        if (dtNetworkTopology.Rows[intCount][1].ToString().Equals(strChildSerial))
                        {
                            if (dtNetworkTopology.Rows[intCount][4].ToString().Equals(strParentSerial))
                            {
                                return ("-" + dtNetworkTopology.Rows[intCount][6].ToString());
                            }
                            if (dtNetworkTopology.Rows[intCount][8].ToString().Equals(strParentSerial))
                            {
                                return ("-" + dtNetworkTopology.Rows[intCount][10].ToString());
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return "-";
        }

        /// <summary>
        /// The in-range node list is searched before the out-of-range list, so a serial found in
        /// both reports its in-range state. "Unknown" is returned when neither list holds the
        /// serial, when both lists are null, or when any step throws.
        /// </summary>
        private string GetOrphanDeviceState(string strSerialNumber)
        {
            try
            {
                if (WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesInRange != null)
                {
                    WirelessNode nodeFound = WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesInRange.Find(delegate(WirelessNode objNode)
                    {
                        return objNode.SerialNo == strSerialNumber;
                    });
                    if (nodeFound != null)
                    {
                        return Honeywell.WirelessTool.DiagnosticView.Common.CommonMethods.GetNodeStateString(nodeFound);
                    }
                }
                if (WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesOutOfRange != null)
                {
                    WirelessNode nodeFound = WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Find(delegate(WirelessNode objNode)
                    {
                        return objNode.SerialNo == strSerialNumber;
                    });
                    if (nodeFound != null)
                    {
                        return Honeywell.WirelessTool.DiagnosticView.Common.CommonMethods.GetNodeStateString(nodeFound);
                    }
                }
            }
            catch { }
            return "Unknown";
        }
    }
}
